using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

/// <summary>
/// Main menu controller. It also owns the shared phone/tablet check that the other screens use in
/// their Start methods.
/// </summary>
public class MainMenu : MonoBehaviour
{
    // main camera
    public GameObject mainCamera;

    // main UI objects
    public GameObject mainMenuUI;
    public GameObject mainMenuToolbarUI;
    public GameObject configureUI;
    public GameObject configureToolbarUI;
    public GameObject settingsUI;
    public GameObject settingsToolbarUI;
    public GameObject audioSource;
    public GameObject startButtonText;
    public GameObject resumeButtonText;
    public GameObject rulebookButtonText;
    public GameObject tutorialButtonText;
    public GameObject settingsButtonText;
    public GameObject creditsButtonText;
    public GameObject addOnsButtonText;

    /// <summary>
    /// Cached screen diagonal in inches, where 0 means not yet computed. It is static, so it
    /// survives scene reloads.
    /// </summary>
    static double screenSize = 0;

    /// <summary>
    /// Static, so it persists across reloads of this scene within the same run of the app.
    /// </summary>
    private static int loadCount = 0;

    // Called when pressed "Start" button from the MainMenu.
    public void StartBtn()
    {
        audioSource.GetComponent<Audio>().Play(Audio.Sounds.ButtonPress);
        mainMenuUI.gameObject.SetActive(false);
        mainMenuToolbarUI.gameObject.SetActive(false);
        // The config UI is shown only after the camera animation completes.
        mainCamera.GetComponent<MainMenuCameraController>().AnimateToConfigMenu(EnableConfigUI);
    }

    // Called when pressed "Settings" button from the MainMenu.
    public void SettingsBtn()
    {
        audioSource.GetComponent<Audio>().Play(Audio.Sounds.ButtonPress);
        mainMenuUI.gameObject.SetActive(false);
        mainMenuToolbarUI.gameObject.SetActive(false);
        mainCamera.GetComponent<MainMenuCameraController>().MoveToSettings();
        // Settings uses an instant camera jump rather than an animation, so its UI can be enabled
        // straight away.
        EnableSettingsUI();
    }

    // Called when pressed "Credits" button from the MainMenu.
    public void CreditsBtn()
    {
        SceneManager.LoadScene("Credits");
    }

    // Called when pressed "Add-Ons" button from the MainMenu.
    public void AddOnsBtn()
    {
        SceneManager.LoadScene("AddOns");
    }

    public void EnableConfigUI()
    {
        configureUI.gameObject.SetActive(true);
        configureToolbarUI.gameObject.SetActive(true);
    }

    public void EnableSettingsUI()
    {
        settingsUI.gameObject.GetComponent<Settings>().ShowDialog();
        settingsToolbarUI.gameObject.SetActive(true);
    }

    public static bool isTablet()
    {
        // The diagonal is computed only while the cache is 0. A failed attempt leaves it at 0, so
        // the next call tries again.
        if(screenSize == 0)
        {
            // Only call this calculation from IsTablet() the first time it is invoked
            try
            {
                float iWidth = Screen.width / Screen.dpi;
                float iHeight = Screen.height / Screen.dpi;

                // Diagonal by Pythagoras. For example, 1080x1920 at 400 dpi gives 2.7 by 4.8
                // inches, which is about 5.5 inches and counts as a phone.
                screenSize = Math.Sqrt(Math.Pow(iWidth, 2) + Math.Pow(iHeight, 2));
                Debug.Log("MainMenu.IsTablet() - size = " + screenSize);
            }
            catch (Exception ex)
            {
                print("Failed to compute screen size - " + ex.Message);
                return false;
            }
        }

        // A diagonal of 6 inches or more counts as a tablet.
        return screenSize >= 6.0;
    }

    // Start is called before the first frame update
    void Start()
    {
        // Phones get the menu scaled by 1.4 in both directions. For example, 1000x600 becomes
        // 1400x840.
        if (!isTablet())
        {
            // Non-tablet device (phone size 4.5-5.5 inches). The fonts will be too small, so we need
            // to scale it up to fit.
            mainMenuUI.GetComponent<RectTransform>().sizeDelta = new Vector2(mainMenuUI.GetComponent<RectTransform>().rect.width * 1.4f, mainMenuUI.GetComponent<RectTransform>().rect.height * 1.4f);
            startButtonText.GetComponent<Text>().resizeTextForBestFit = true;
            resumeButtonText.GetComponent<Text>().resizeTextForBestFit = true;
            rulebookButtonText.GetComponent<Text>().resizeTextForBestFit = true;
            tutorialButtonText.GetComponent<Text>().resizeTextForBestFit = true;
            settingsButtonText.GetComponent<Text>().resizeTextForBestFit = true;
            creditsButtonText.GetComponent<Text>().resizeTextForBestFit = true;
            addOnsButtonText.GetComponent<Text>().resizeTextForBestFit = true;
        }

        mainMenuUI.gameObject.SetActive(true);
        mainMenuToolbarUI.gameObject.SetActive(true);

        // the first time this scene is loaded, we need to play the background music. The loadCount
        // variable handles that.
        if(loadCount == 0)
        {
            // The counter is incremented only here, so the intro music plays on the first load
            // only.
            audioSource.GetComponent<Audio>().Play(Audio.Sounds.IntroMusic);
            loadCount++;
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
}
