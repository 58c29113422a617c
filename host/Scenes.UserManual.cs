// Scene "UserManual" (the rulebook): pages lying in the x-z plane under a camera that looks down at them, each a blank
// picture whose PinchZoom pans (drag) and zooms (pinch) the camera; the scene opens on the first page, as
// UserManualControllerScript.ShowFirstPage leaves it; the exit button returns to the menu.
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static SceneKit;

public static partial class Scenes
{
	public static void UserManual()
	{
		GameObject mainCamera = Make("mainCamera", null, typeof(Camera));
		var camera = mainCamera.GetComponent<Camera>();
		camera.orthographicSize = 23.7f;	// the manual's size, as UserManualButton sets it
		mainCamera.transform.position = new Vector3(0, 100, 0);
		mainCamera.transform.rotation = Quaternion.Euler(90, 0, 0);
		GameObject userManual = Make("userManual", null, typeof(UserManualControllerScript));
		ManualPages(userManual, Vector3.zero, true);	// the scene opens on the first page
		Button<ExitButton>("exitButton", null, "Exit", b => b.ButtonPressed);
		// The view: which page, the camera's centre over it and how much of it shows.
		Commands.Board = () => SceneManager.GetActiveScene().name != "UserManual" ? Enumerable.Empty<string>()
			: userManual.GetComponentsInChildren<PinchZoom>().Select(p => string.Format(CultureInfo.InvariantCulture,
				"{0} in view: centre ({1:0.#}, {2:0.#}), {3:0.#} high", p.name, mainCamera.transform.position.x, mainCamera.transform.position.z, 2 * camera.orthographicSize));
		LinkByName();
	}

	/// <summary>
	/// The manual's pages, side by side along x from the spot given, each filling the screen at the widest zoom
	/// (PinchZoom's largest size, 24); the first one shown or all hidden until ShowFirstPage.
	/// </summary>
	static void ManualPages(GameObject userManual, Vector3 at, bool showFirst)
	{
		var pageSize = new Vector3(48f * Screen.width / Screen.height, 1, 48);
		userManual.GetComponent<UserManualControllerScript>().pages = Enumerable.Range(1, 2).Select(n =>
		{
			GameObject page = Solid("page" + n, userManual, at + new Vector3((n - 1) * 100, 0, 0), Vector3.one, "ManualPages", typeof(MeshRenderer), typeof(PinchZoom));
			page.transform.localScale = pageSize;
			page.SetActive(showFirst && n == 1);
			return page;
		}).ToArray();
	}
}
