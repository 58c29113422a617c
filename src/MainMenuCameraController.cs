/*
 * Moves the main menu camera between the main menu, configuration and settings views, and fits its
 * orthographic size to the screen aspect at startup. The Animate methods set targetPosition and
 * start the MoveCamera coroutine, which steps toward it each frame and then runs the supplied
 * callback; the Move methods jump there at once. displayShown records the view last requested, and
 * every position keeps z at -939.7.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MainMenuCameraController : MonoBehaviour
{
    public enum Display
    {
        MainMenu,
        Config,
        Settings
    }

    public float positionSpeed = 1f;
    public Vector3 targetPosition;
    public float targetAspect;

    public GameObject mainMenu;
    public GameObject config;
    public GameObject settings;

    /// <summary>
    /// Set as soon as a move is requested, not when it finishes.
    /// </summary>
    public Display displayShown;

    public void AnimateToMainMenu(System.Action doAfterMove)
    {
        displayShown = Display.MainMenu;
        targetPosition = new Vector3(mainMenu.transform.position.x, mainMenu.transform.position.y, -939.7f);
        // A second animation started while one runs leaves both coroutines moving toward the
        // shared targetPosition, and each runs its own callback on arrival.
        StartCoroutine(MoveCamera(doAfterMove));
    }

    public void MoveToMainMenu()
    {
        displayShown = Display.MainMenu;
        gameObject.transform.position = new Vector3(mainMenu.transform.position.x-1, mainMenu.transform.position.y-1, -939.7f);
    }

    public void AnimateToConfigMenu(System.Action doAfterMove)
    {
        displayShown = Display.Config;
        targetPosition = new Vector3(config.transform.position.x, config.transform.position.y, -939.7f);
        StartCoroutine(MoveCamera(doAfterMove));
    }

    public void AnimateToSettings(System.Action doAfterMove)
    {
        displayShown = Display.Settings;
        targetPosition = new Vector3(settings.transform.position.x-1, settings.transform.position.y-1, -939.7f);
        StartCoroutine(MoveCamera(doAfterMove));
    }

    public void MoveToSettings()
    {
        displayShown = Display.Settings;
        gameObject.transform.position = new Vector3(settings.transform.position.x-1, settings.transform.position.y-1, -939.7f);
    }

    IEnumerator MoveCamera(System.Action doAfterMove)
    {
        // Vector3.MoveTowards lands exactly on the target once the remaining distance is at most
        // step, which ends the loop; with positionSpeed 1 at 60 fps each frame moves about 0.017
        // units.
        while (targetPosition != gameObject.transform.position)
        {
            float step = positionSpeed * Time.deltaTime;
            Vector3 newPosition = Vector3.MoveTowards(gameObject.transform.position, targetPosition, step);
            gameObject.transform.position = newPosition;
            yield return null;
        }

        // A null callback is allowed and skipped.
        if (doAfterMove != null)
        {
            doAfterMove();
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        displayShown = Display.MainMenu;
        targetPosition = this.gameObject.transform.position;
        float screenAspect = (float)Screen.width / (float)Screen.height;
        // With targetAspect 1.78 (16:9) and a 4:3 screen (1.33), cutOut is 0.75, so an
        // orthographic size of 5 becomes about 6.67, keeping the horizontal extent (size times
        // aspect, about 8.9) unchanged.
        float cutOut = screenAspect / targetAspect;

        Camera cam = GetComponent<Camera>();
        cam.orthographicSize = cam.orthographicSize / cutOut;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
