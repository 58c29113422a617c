/*
 * Sets up the expansion selection dialog when it starts. Each of the five expansions is first
 * hidden with its button set to Disabled. Then every expansion whose PlayerPrefs entry, keyed by a
 * Purchaser constant, holds 1 is shown with its button set to Enabled. On screens that
 * MainMenu.isTablet rejects, the dialog is enlarged and its labels are set to shrink text to fit.
 * ExpansionPanelStartButton reads these button states when the game is launched.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectExpansionPanel : MonoBehaviour
{
    public GameObject selectExpansionsDialog;
    public GameObject dialogHeaderTxt;

    public GameObject expansion1Panel;
    public GameObject expansion1Txt;
    public GameObject expansion1Button;
    public GameObject expansion2Panel;
    public GameObject expansion2Txt;
    public GameObject expansion2Button;

    public GameObject expansion3Panel;
    public GameObject expansion3Txt;
    public GameObject expansion3Button;

    public GameObject expansion4Panel;
    public GameObject expansion4Txt;
    public GameObject expansion4Button;

    public GameObject expansion5Panel;
    public GameObject expansion5Txt;
    public GameObject expansion5Button;

    public GameObject startButton;

    // Use this for initialization
    void Start () {
        // Everything is reset first so that an expansion not marked owned stays hidden and
        // disabled. PlayerPrefs.GetInt returns 0 for a missing key, so a key that was never
        // written counts as not owned.
        expansion1Panel.SetActive(false);
        expansion1Button.GetComponent<ExpansionEnabledButton>().state = ExpansionEnabledButton.ExpansionEnabledStates.Disabled;

        expansion2Panel.SetActive(false);
        expansion2Button.GetComponent<ExpansionEnabledButton>().state = ExpansionEnabledButton.ExpansionEnabledStates.Disabled;

        expansion3Panel.SetActive(false);
        expansion3Button.GetComponent<ExpansionEnabledButton>().state = ExpansionEnabledButton.ExpansionEnabledStates.Disabled;

        expansion4Panel.SetActive(false);
        expansion4Button.GetComponent<ExpansionEnabledButton>().state = ExpansionEnabledButton.ExpansionEnabledStates.Disabled;

        expansion5Panel.SetActive(false);
        expansion5Button.GetComponent<ExpansionEnabledButton>().state = ExpansionEnabledButton.ExpansionEnabledStates.Disabled;

        // Only a stored value of exactly 1 counts. An owned expansion starts out Enabled, so it is
        // used unless the player switches it off.
        if (PlayerPrefs.GetInt(Purchaser.expansion1) == 1)
        {
            expansion1Panel.SetActive(true);
            expansion1Button.GetComponent<ExpansionEnabledButton>().state = ExpansionEnabledButton.ExpansionEnabledStates.Enabled;
        }

        if (PlayerPrefs.GetInt(Purchaser.expansion2) == 1)
        {
            expansion2Panel.SetActive(true);
            expansion2Button.GetComponent<ExpansionEnabledButton>().state = ExpansionEnabledButton.ExpansionEnabledStates.Enabled;
        }

        if (PlayerPrefs.GetInt(Purchaser.expansion3) == 1)
        {
            expansion3Panel.SetActive(true);
            expansion3Button.GetComponent<ExpansionEnabledButton>().state = ExpansionEnabledButton.ExpansionEnabledStates.Enabled;
        }

        if (PlayerPrefs.GetInt(Purchaser.expansion4) == 1)
        {
            expansion4Panel.SetActive(true);
            expansion4Button.GetComponent<ExpansionEnabledButton>().state = ExpansionEnabledButton.ExpansionEnabledStates.Enabled;
        }

        if (PlayerPrefs.GetInt(Purchaser.expansion5) == 1)
        {
            expansion5Panel.SetActive(true);
            expansion5Button.GetComponent<ExpansionEnabledButton>().state = ExpansionEnabledButton.ExpansionEnabledStates.Enabled;
        }

        // The width and height grow by 11% and 6% of the current rect, e.g. 900 by 600 becomes 999
        // by 636. sizeDelta equals the size only when the anchors meet at a single point.
        if (!MainMenu.isTablet())
        {
            selectExpansionsDialog.GetComponent<RectTransform>().sizeDelta = new Vector2(selectExpansionsDialog.GetComponent<RectTransform>().rect.width * 1.11f, selectExpansionsDialog.GetComponent<RectTransform>().rect.height * 1.06f);

            // Best fit lets each label shrink its font to fit the space it has.
            dialogHeaderTxt.GetComponent<Text>().resizeTextForBestFit = true;

            expansion1Txt.GetComponent<Text>().resizeTextForBestFit = true;
            expansion1Button.GetComponentInChildren<Text>().resizeTextForBestFit = true;

            expansion2Txt.GetComponent<Text>().resizeTextForBestFit = true;
            expansion2Button.GetComponentInChildren<Text>().resizeTextForBestFit = true;

            expansion3Txt.GetComponent<Text>().resizeTextForBestFit = true;
            expansion3Button.GetComponentInChildren<Text>().resizeTextForBestFit = true;

            expansion4Txt.GetComponent<Text>().resizeTextForBestFit = true;
            expansion4Button.GetComponentInChildren<Text>().resizeTextForBestFit = true;

            expansion5Txt.GetComponent<Text>().resizeTextForBestFit = true;
            expansion5Button.GetComponentInChildren<Text>().resizeTextForBestFit = true;

            // The start button label gets the same best-fit setting as the expansion labels.
            startButton.GetComponentInChildren<Text>().resizeTextForBestFit = true;
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
