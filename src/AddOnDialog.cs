/*
 * Runs the add-on screen. Five selection buttons choose which of five expansion panels is visible,
 * and handlers for purchase results pass each product id on to the matching expansion panel
 * component. Every lookup goes through this.gameObject, so the Purchaser and the panel components
 * must share this GameObject. A panel disables the selection and return buttons when a buy starts.
 * Only the success, failure and initialization-failure handlers here enable them again. A
 * successful purchase is stored in PlayerPrefs under its product id, and each panel's Start reads
 * that flag to show the owned state.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;
using UnityEngine.Purchasing;

/// <summary>
/// The selection buttons and panels are paired by number. Each AddOnNButtonPushed keeps exactly one
/// pair active.
/// </summary>
public class AddOnDialog : MonoBehaviour {

	/// <summary>
	/// Disabled by a panel's OnPurchaseClicked. The result handlers below enable it again.
	/// </summary>
	public GameObject returnToMainButton;
	public GameObject configurationToolbarUI;
	public GameObject UICanvas;
    /// <summary>
    /// Hidden in Start. OnInitialized sets it interactable but does not show it again.
    /// </summary>
    public GameObject restorePurchasesButton;

    public GameObject expansion1SelectionButton;
    public GameObject expansion2SelectionButton;
    public GameObject expansion3SelectionButton;
    public GameObject expansion4SelectionButton;
    public GameObject expansion5SelectionButton;

    public GameObject headerPanel;

	public GameObject expansion1Panel;
    public GameObject expansion2Panel;
    public GameObject expansion3Panel;
    public GameObject expansion4Panel;
    public GameObject expansion5Panel;

    /// <summary>
    /// Tint for the chosen selection button's Image. White (255,255,255,255) leaves the sprite's
    /// own colours untinted.
    /// </summary>
    private Color32 selected = new Color32 (227, 255, 153, 255);
    private Color32 notSelected = new Color32 (255, 255, 255, 255);

    /// <summary>
    /// Called by a panel when a purchase starts, so the player cannot switch panels while it is
    /// pending.
    /// </summary>
    public void DisableExpansionSelectionButtons()
    {
        this.expansion1SelectionButton.GetComponent<Button>().interactable = false;
        this.expansion2SelectionButton.GetComponent<Button>().interactable = false;
        this.expansion3SelectionButton.GetComponent<Button>().interactable = false;
        this.expansion4SelectionButton.GetComponent<Button>().interactable = false;
        this.expansion5SelectionButton.GetComponent<Button>().interactable = false;
    }

    /// <summary>
    /// The three result handlers call this once a purchase or initialization outcome is known.
    /// </summary>
    public void EnableExpansionSelectionButtons()
    {
        this.expansion1SelectionButton.GetComponent<Button>().interactable = true;
        this.expansion2SelectionButton.GetComponent<Button>().interactable = true;
        this.expansion3SelectionButton.GetComponent<Button>().interactable = true;
        this.expansion4SelectionButton.GetComponent<Button>().interactable = true;
        this.expansion5SelectionButton.GetComponent<Button>().interactable = true;
    }


    /// <summary>
    /// Forwards to the Purchaser on this same GameObject. Any restored products are then reported
    /// through that component.
    /// </summary>
    public void RestorePurchases()
    {
        this.gameObject.GetComponent<Purchaser>().RestorePurchases();
    }


	public void ReturnToMainScreenClicked()
	{
		// Loads the scene by name. The scene must be in the build's scene list, or the load fails.
		SceneManager.LoadScene("SplashIntro");
	}

	/// <summary>
	/// Shows panel 1 and tints button 1, then hides and untints the other four. AddOn2 to AddOn5
	/// follow the same pattern with a different index.
	/// </summary>
	public void AddOn1ButtonPushed()
	{
		this.expansion1Panel.SetActive (true);
		this.expansion2Panel.SetActive (false);
        this.expansion3Panel.SetActive(false);
        this.expansion4Panel.SetActive(false);
        this.expansion5Panel.SetActive(false);

        this.expansion1SelectionButton.GetComponent<Image>().color = this.selected;
        this.expansion2SelectionButton.GetComponent<Image>().color = this.notSelected;
        this.expansion3SelectionButton.GetComponent<Image>().color = this.notSelected;
        this.expansion4SelectionButton.GetComponent<Image>().color = this.notSelected;
        this.expansion5SelectionButton.GetComponent<Image>().color = this.notSelected;
	}

	public void AddOn2ButtonPushed()
	{
		this.expansion1Panel.SetActive (false);
		this.expansion2Panel.SetActive (true);
        this.expansion3Panel.SetActive(false);
        this.expansion4Panel.SetActive(false);
        this.expansion5Panel.SetActive(false);

        this.expansion1SelectionButton.GetComponent<Image>().color = this.notSelected;
        this.expansion2SelectionButton.GetComponent<Image>().color = this.selected;
        this.expansion3SelectionButton.GetComponent<Image>().color = this.notSelected;
        this.expansion4SelectionButton.GetComponent<Image>().color = this.notSelected;
        this.expansion5SelectionButton.GetComponent<Image>().color = this.notSelected;
	}


    public void AddOn3ButtonPushed()
    {
        this.expansion1Panel.SetActive(false);
        this.expansion2Panel.SetActive(false);
        this.expansion3Panel.SetActive(true);
        this.expansion4Panel.SetActive(false);
        this.expansion5Panel.SetActive(false);

        this.expansion1SelectionButton.GetComponent<Image>().color = this.notSelected;
        this.expansion2SelectionButton.GetComponent<Image>().color = this.notSelected;
        this.expansion3SelectionButton.GetComponent<Image>().color = this.selected;
        this.expansion4SelectionButton.GetComponent<Image>().color = this.notSelected;
        this.expansion5SelectionButton.GetComponent<Image>().color = this.notSelected;
    }


    public void AddOn4ButtonPushed()
    {
        this.expansion1Panel.SetActive(false);
        this.expansion2Panel.SetActive(false);
        this.expansion3Panel.SetActive(false);
        this.expansion4Panel.SetActive(true);
        this.expansion5Panel.SetActive(false);

        this.expansion1SelectionButton.GetComponent<Image>().color = this.notSelected;
        this.expansion2SelectionButton.GetComponent<Image>().color = this.notSelected;
        this.expansion3SelectionButton.GetComponent<Image>().color = this.notSelected;
        this.expansion4SelectionButton.GetComponent<Image>().color = this.selected;
        this.expansion5SelectionButton.GetComponent<Image>().color = this.notSelected;
    }

    public void AddOn5ButtonPushed()
    {
        this.expansion1Panel.SetActive(false);
        this.expansion2Panel.SetActive(false);
        this.expansion3Panel.SetActive(false);
        this.expansion4Panel.SetActive(false);
        this.expansion5Panel.SetActive(true);

        this.expansion1SelectionButton.GetComponent<Image>().color = this.notSelected;
        this.expansion2SelectionButton.GetComponent<Image>().color = this.notSelected;
        this.expansion3SelectionButton.GetComponent<Image>().color = this.notSelected;
        this.expansion4SelectionButton.GetComponent<Image>().color = this.notSelected;
        this.expansion5SelectionButton.GetComponent<Image>().color = this.selected;
    }


    /// <summary>
    /// Deactivating this GameObject also disables the Purchaser and panel components on it.
    /// </summary>
    public void Close()
	{
		this.gameObject.SetActive(false);

	}



	/// <summary>
	/// Enables the return and selection buttons again. Buy buttons and the restore button stay
	/// non-interactable because no panel's OnInitialized has run.
	/// </summary>
	public void OnFailedInitialization(InitializationFailureReason err)
	{
		this.returnToMainButton.GetComponent<Button> ().interactable = true;
        EnableExpansionSelectionButtons();
    }

	/// <summary>
	/// Picks the panel by comparing productId with each Purchaser constant in turn. An id that
	/// matches none still reaches the button re-enabling below.
	/// </summary>
	public void OnFailedPurchase(string productId, PurchaseFailureReason err)
	{

		if (productId == Purchaser.expansion1) 
		{
			this.gameObject.GetComponent<Expansion1Panel> ().OnFailedPurchase (productId, err);
		} 
		else if (productId == Purchaser.expansion2)
		{
			this.gameObject.GetComponent<Expansion2Panel> ().OnFailedPurchase (productId, err);
		}
		else if (productId == Purchaser.expansion3)
		{
			this.gameObject.GetComponent<Expansion3Panel> ().OnFailedPurchase (productId, err);
		}
		else if (productId == Purchaser.expansion4)
		{
			this.gameObject.GetComponent<Expansion4Panel> ().OnFailedPurchase (productId, err);
		}
		else if (productId == Purchaser.expansion5)
		{
			this.gameObject.GetComponent<Expansion5Panel> ().OnFailedPurchase (productId, err);
		}

		// This runs for any id, so the screen never stays locked after a failure.
		this.returnToMainButton.GetComponent<Button> ().interactable = true;
        EnableExpansionSelectionButtons();
    }

	/// <summary>
	/// Each panel's OnInitialized enables its buy button and replaces the fallback price with the
	/// store's localized price.
	/// </summary>
	public void OnInitialized()
	{
		// be sure to call each dialog OnInitialized

		this.gameObject.GetComponent<Expansion1Panel> ().OnInitialized ();
		this.gameObject.GetComponent<Expansion2Panel> ().OnInitialized ();
		this.gameObject.GetComponent<Expansion3Panel> ().OnInitialized ();
        this.gameObject.GetComponent<Expansion4Panel> ().OnInitialized ();
        this.gameObject.GetComponent<Expansion5Panel> ().OnInitialized ();

        this.restorePurchasesButton.GetComponent<Button>().interactable = true;
    }

	/// <summary>
	/// Same routing by id as OnFailedPurchase. The owned flag and the unlock below run even when no
	/// panel matches.
	/// </summary>
	public void OnSuccessfulPurchase(string productId)
	{
		if (productId == Purchaser.expansion1) 
		{
			this.gameObject.GetComponent<Expansion1Panel> ().OnSuccessfulPurchase (productId);
		} 
		else if (productId == Purchaser.expansion2)
		{
			this.gameObject.GetComponent<Expansion2Panel> ().OnSuccessfulPurchase (productId);
		}
		else if (productId == Purchaser.expansion3)
		{
			this.gameObject.GetComponent<Expansion3Panel> ().OnSuccessfulPurchase (productId);
		}
		else if (productId == Purchaser.expansion4)
		{
			this.gameObject.GetComponent<Expansion4Panel> ().OnSuccessfulPurchase (productId);
		}
		else if (productId == Purchaser.expansion5)
		{
			this.gameObject.GetComponent<Expansion5Panel> ().OnSuccessfulPurchase (productId);
		}

		// PlayerPrefs.GetInt returns 0 for a missing key, so 1 marks the product as owned. Save
		// writes it out at once so a restart still sees it.
		PlayerPrefs.SetInt (productId, 1);
		PlayerPrefs.Save ();

		// Enables the buttons that OnPurchaseClicked disabled.
		this.returnToMainButton.GetComponent<Button> ().interactable = true;
        EnableExpansionSelectionButtons();

    }



    // Use this for initialization
    void Start () 
	{

        // Hidden here. OnInitialized only changes its interactable state.
        this.restorePurchasesButton.SetActive(false);

        // On non-tablet screens, text is set to best fit so labels shrink into smaller buttons.
        if (!MainMenu.isTablet()) 
		{
            this.restorePurchasesButton.GetComponentInChildren<Text>().resizeTextForBestFit = true;
            this.returnToMainButton.GetComponentInChildren<Text>().resizeTextForBestFit = true;
            this.headerPanel.GetComponentInChildren<Text>().resizeTextForBestFit = true;

            this.expansion1SelectionButton.GetComponentInChildren<Text>().resizeTextForBestFit = true;
            this.expansion2SelectionButton.GetComponentInChildren<Text>().resizeTextForBestFit = true;
            this.expansion3SelectionButton.GetComponentInChildren<Text>().resizeTextForBestFit = true;
            this.expansion4SelectionButton.GetComponentInChildren<Text>().resizeTextForBestFit = true;
            this.expansion5SelectionButton.GetComponentInChildren<Text>().resizeTextForBestFit = true;

        }

        // Highlights button 1 for navigation, then shows panel 1 as the default view.
        this.expansion1SelectionButton.GetComponent<Button>().Select();
        this.AddOn1ButtonPushed();
    }

    // Update is called once per frame
    void Update () 
	{
		
	}
}
