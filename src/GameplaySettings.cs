/*
 * Adapts the settings screen to the device on start. The toolbar always spans the full canvas
 * width; on non-tablets the panels are enlarged, the volume controls are moved and widened, and
 * their text switches to best-fit sizing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameplaySettings : MonoBehaviour {
    public GameObject settingsUI;
    public GameObject settingsToolbar;
    public GameObject UICanvas;
    public GameObject minVolumeLbl;
    public GameObject audioVolumeSlider;
    public GameObject settingsToolbarPlaceholder;
    public GameObject buyBoardgamePanel;

    void Start() {
        // Only the toolbar width changes; its height stays at its current value.
        settingsToolbar.GetComponent<RectTransform>().sizeDelta = new Vector2(UICanvas.GetComponent<RectTransform>().rect.width, settingsToolbar.GetComponent<RectTransform>().rect.height);

        // If the device is a tablet, resizing and moving the settings UI will distort/shift text badly!
        if ( !MainMenu.isTablet() ) {
            // Scales the settings panel to 1.43 times its width and 1.35 times its height, for
            // example 500 by 400 becoming 715 by 540.
            settingsUI.GetComponent<RectTransform>().sizeDelta = new Vector2(settingsUI.GetComponent<RectTransform>().rect.width * 1.43f, settingsUI.GetComponent<RectTransform>().rect.height * 1.35f);
            // The minimum-volume label moves 80 left and the slider moves 30.2 left and grows 60
            // wider, so the slider extends further on both sides.
            minVolumeLbl.GetComponent<RectTransform>().anchoredPosition = new Vector2(minVolumeLbl.GetComponent<RectTransform>().anchoredPosition.x - 80.0f, minVolumeLbl.GetComponent<RectTransform>().anchoredPosition.y);
            audioVolumeSlider.GetComponent<RectTransform>().anchoredPosition = new Vector2(audioVolumeSlider.GetComponent<RectTransform>().anchoredPosition.x - 30.2f, audioVolumeSlider.GetComponent<RectTransform>().anchoredPosition.y);
            audioVolumeSlider.GetComponent<RectTransform>().sizeDelta = new Vector2(audioVolumeSlider.GetComponent<RectTransform>().rect.width + 60.0f, audioVolumeSlider.GetComponent<RectTransform>().rect.height);
            Text[] settingsTexts = settingsUI.GetComponentsInChildren<Text>();
            foreach ( Text text in settingsTexts ) {
                // Best-fit sizing lets labels shrink to fit the resized boxes instead of
                // overflowing them.
                text.resizeTextForBestFit = true;
            }
            settingsTexts = settingsToolbar.GetComponentsInChildren<Text>();
            foreach ( Text text in settingsTexts ) {
                text.resizeTextForBestFit = true;
            }
            // The placeholder is hidden only on non-tablets; on tablets it stays active.
            settingsToolbarPlaceholder.SetActive(false);
            // The purchase panel is widened to 1.9 times its width while its height is kept.
            buyBoardgamePanel.GetComponent<RectTransform>().sizeDelta = new Vector2(buyBoardgamePanel.GetComponent<RectTransform>().rect.width * 1.9f, buyBoardgamePanel.GetComponent<RectTransform>().rect.height);
            settingsTexts = buyBoardgamePanel.GetComponentsInChildren<Text>();
            foreach ( Text text in settingsTexts ) {
                text.resizeTextForBestFit = true;
            }
        }
    }

    void Update() {
    }

}
