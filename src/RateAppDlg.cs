/*
 * Handles the rate-app prompt. Yes runs the settings screen's rate-app button handler and closes
 * the prompt in the current scene; No closes it and loads the splash scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class RateAppDlg : MonoBehaviour
{
    public GameObject settingsRateAppBtn;
    public GameObject rateAppDlg;

    public void YesButtonPressed()
    {
        settingsRateAppBtn.GetComponent<RateAppButton>().ButtonPressed();
        rateAppDlg.gameObject.SetActive(false);
    }
    public void NoButtonPressed()
    {
        rateAppDlg.gameObject.SetActive(false);
        UnityEngine.SceneManagement.SceneManager.LoadScene("SplashIntro");
    }

    // Start is called before the first frame update
    void Start()
    {
        // Resize the dialog for bigger phones and tablets
        if (!MainMenu.isTablet())
        {
            // Scales the dialog 1.8 times wider and twice as tall; each button label and the first
            // text found are set to shrink to fit.
            rateAppDlg.GetComponent<RectTransform>().sizeDelta = new Vector2(rateAppDlg.GetComponent<RectTransform>().rect.width * 1.8f, rateAppDlg.GetComponent<RectTransform>().rect.height * 2.0f);
            rateAppDlg.GetComponentInChildren<Text>().resizeTextForBestFit = true;
            Button[] childButtons = rateAppDlg.GetComponentsInChildren<Button>();
            foreach (Button b in childButtons)
            {
                b.GetComponentInChildren<Text>().resizeTextForBestFit = true;
            }
            // A negative preferred width tells the layout system to ignore this value, so the
            // text's width is no longer fixed.
            rateAppDlg.GetComponentInChildren<Text>().GetComponent<LayoutElement>().preferredWidth = -1f;
        }
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
