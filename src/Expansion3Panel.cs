/*
 * Handles the panel for the product Purchaser.expansion3. It reads the owned flag from PlayerPrefs
 * in Start, fills in the price and enables buying once the Purchaser on this GameObject is
 * initialized, and locks the screen when a buy starts. AddOnDialog's handlers forward the purchase
 * result here and enable the return and selection buttons again. Previewing shows this add-on's
 * card range in the shared card viewer.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;

public class Expansion3Panel : MonoBehaviour 
{
	public GameObject returnToMainButton;
    public GameObject previewCardsButton;
	public GameObject expansionBuyButton;
	public GameObject expansionPurchasedText;
	public GameObject expansionPriceText;

    public GameObject samplePhotoPanel;
    public GameObject oneLineDescPanel;
    public GameObject mainDescPanel;

    public GameObject cardViewer;




    /// <summary>
    /// Uses the localized store price when the Purchaser is initialized and it returns a non-empty
    /// string. Otherwise the fixed fallback text is shown.
    /// </summary>
    public void SetExpansionPriceText()
	{
		string localizedPrice = string.Empty;

		if (this.gameObject.GetComponent<Purchaser> ().IsInitialized ()) 
		{
			localizedPrice = this.gameObject.GetComponent<Purchaser> ().GetLocalizedPriceString (Purchaser.expansion3);
		}

		if (localizedPrice.Length > 0) 
		{
			this.expansionPriceText.GetComponent<Text> ().text = "Price: " + localizedPrice;
		} 
		else
		{
			this.expansionPriceText.GetComponent<Text> ().text = "Price: $0.99 USD";
		}
	}

    /// <summary>
    /// Clears the viewer and then adds cards 181 through 195 inclusive, which is 15 cards.
    /// </summary>
    public void AddOnViewCardsClicked()
    {
        this.cardViewer.GetComponent<ZoomPanel>().DeleteAllCards();

        for (int i = 181; i <= 195; i++)
        {
            this.cardViewer.GetComponent<ZoomPanel>().AddCard(i, true);
        }

        this.cardViewer.SetActive(true);
    }



    /// <summary>
    /// Locks the return, buy and selection buttons while the purchase is pending. AddOnDialog
    /// enables the return and selection buttons again once a result arrives.
    /// </summary>
    public void OnPurchaseClicked()
	{
		this.expansionPurchasedText.GetComponent<Text> ().text = "Please wait...";

		this.returnToMainButton.GetComponent<Button> ().interactable = false;
		this.expansionBuyButton.GetComponent<Button>().interactable = false;
        this.gameObject.GetComponent<AddOnDialog>().DisableExpansionSelectionButtons();

        // Diagnostic only: the log line is the only thing that differs between the two branches.
        if (this.gameObject.GetComponent<Purchaser>().addOnDialog == null)
        {
            Debug.Log("OnPurchaseClicked() - AddOnDialog is null.");
        }
        else
        {
            Debug.Log("OnPurchaseClicked() - AddOnDialog is NOT null.");
        }

        this.gameObject.GetComponent<Purchaser> ().BuyProductID (Purchaser.expansion3);
	}


	/// <summary>
	/// Called from Start or from AddOnDialog.OnInitialized once the store is ready.
	/// </summary>
	public void OnInitialized()
	{
		this.expansionBuyButton.GetComponent<Button> ().interactable = true;
		SetExpansionPriceText ();
	}

	public void OnFailedPurchase(string productId, PurchaseFailureReason err)
	{
		this.expansionPurchasedText.GetComponent<Text>().text = "Purchase attempt has failed. Err: " + err;
    }


	/// <summary>
	/// Shows the owned state. AddOnDialog writes the PlayerPrefs flag after this returns.
	/// </summary>
	public void OnSuccessfulPurchase(string productId)
	{
		this.expansionBuyButton.GetComponent<Button> ().interactable = false;
		this.expansionPurchasedText.GetComponent<Text> ().text = "You have purchased this add-on.";

    }


    // Use this for initialization
    void Start () 
	{
		this.expansionBuyButton.GetComponent<Button> ().interactable = false;
		this.expansionPurchasedText.GetComponent<Text> ().text = string.Empty;
		// A flag of 1 from an earlier purchase hides the buy button. The Purchaser does not need
		// to be initialized for this.
		if (PlayerPrefs.GetInt (Purchaser.expansion3) == 1) 
		{
			this.expansionBuyButton.SetActive (false);
			this.expansionPurchasedText.GetComponent<Text>().text = "You have purchased this add-on.";
		}

		// Handles a Purchaser that finished initializing before this Start ran.
		if (this.gameObject.GetComponent<Purchaser> ().IsInitialized ()) 
		{
			this.OnInitialized ();
		}


		if (!MainMenu.isTablet ()) 
		{
			this.expansionBuyButton.GetComponentInChildren<Text> ().resizeTextForBestFit = true;
            this.previewCardsButton.GetComponentInChildren<Text>().resizeTextForBestFit = true;
            this.expansionPurchasedText.GetComponent<Text>().resizeTextForBestFit = true;
            this.oneLineDescPanel.GetComponentInChildren<Text>().resizeTextForBestFit = true;
            this.expansionPriceText.GetComponent<Text>().resizeTextForBestFit = true;
            this.mainDescPanel.GetComponentInChildren<Text>().resizeTextForBestFit = true;

            // Hidden on non-tablet screens so the best-fit text has room.
            this.samplePhotoPanel.gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update () 
	{
		
	}
}
