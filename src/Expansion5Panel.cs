/*
 * Runs the store page for one add-on: it shows the price, a card preview and a buy button, and
 * reacts to store events. Start disables buying, hides the button if PlayerPrefs already records
 * the purchase, and calls OnInitialized itself only if the Purchaser on the same object is ready;
 * otherwise the button stays disabled until OnInitialized is called later. OnPurchaseClicked locks
 * the navigation and buy buttons before starting the asynchronous purchase, and the success and
 * failure callbacks update the status text.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class Expansion5Panel : MonoBehaviour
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

    public Expansion5Panel()
    {
    }

    public void SetExpansionPriceText()
    {
        // Starts empty so that an uninitialized store, an unknown product or a product Purchaser
        // filters out all lead to the fixed fallback text below.
        string priceText = string.Empty;

        // Checked first because GetLocalizedPriceString reads the store controller without a null
        // check.
        if (GetComponent<Purchaser>().IsInitialized())
        {
            priceText = GetComponent<Purchaser>().GetLocalizedPriceString(Purchaser.expansion5);
        }

        // A non-empty result is price and currency code joined by a space, e.g. "0,99 €" and "EUR"
        // show as "Price: 0,99 € EUR".
        if (priceText.Length > 0)
        {
            expansionPriceText.GetComponent<UnityEngine.UI.Text>().text = "Price: " + priceText;
        }
        else
        {
            expansionPriceText.GetComponent<UnityEngine.UI.Text>().text = "Price: $0.99 USD";
        }
    }

    public void AddOnViewCardsClicked()
    {
        cardViewer.GetComponent<ZoomPanel>().DeleteAllCards();
        // Loads 15 cards, ids 121 through 135 inclusive, after clearing whatever an earlier
        // preview left in the viewer.
        for (int i = 121; i <= 135; i++)
        {
            cardViewer.GetComponent<ZoomPanel>().AddCard(i, true);
        }

        cardViewer.SetActive(true);
    }

    public void OnPurchaseClicked()
    {
        expansionPurchasedText.GetComponent<Text>().text = "Please wait...";
        // Disabled so the player cannot leave or buy a second time while the store request is in
        // progress.
        returnToMainButton.GetComponent<Button>().interactable = false;
        expansionBuyButton.GetComponent<Button>().interactable = false;
        GetComponent<AddOnDialog>().DisableExpansionSelectionButtons();
        if (GetComponent<Purchaser>().addOnDialog == null)
        {
            Debug.Log("OnPurchaseClicked() - AddOnDialog is null.");
        }
        else
        {
            Debug.Log("OnPurchaseClicked() - AddOnDialog is NOT null.");
        }
        // BuyProductID returns nothing; the outcome reaches the AddOnDialog callbacks.
        GetComponent<Purchaser>().BuyProductID(Purchaser.expansion5);
    }

    public void OnInitialized()
    {
        expansionBuyButton.GetComponent<Button>().interactable = true;      // Enable the Buy button, as this expansion can be purchased.
        SetExpansionPriceText();
    }

    public void OnFailedPurchase(string productId, PurchaseFailureReason err)
    {
        // Only the status text changes here; the buttons disabled in OnPurchaseClicked keep their
        // state.
        expansionPurchasedText.GetComponent<Text>().text = "Purchase attempt has failed. Err: " + err.ToString();
    }

    public void OnSuccessfulPurchase(string productId)
    {
        expansionBuyButton.GetComponent<Button>().interactable = false;
        expansionPurchasedText.GetComponent<Text>().text = "You have purchased this add-on.";
    }

    // Start is called before the first frame update
    void Start()
    {
        expansionBuyButton.GetComponent<Button>().interactable = false;
        expansionPurchasedText.GetComponent<Text>().text = string.Empty;
        // GetInt returns 0 when the key is missing, so only a stored 1 counts as purchased.
        if (PlayerPrefs.GetInt(Purchaser.expansion5) == 1)
        {
            // This expansion has been purchased already
            expansionBuyButton.SetActive(false);
            expansionPurchasedText.GetComponent<Text>().text = "You have purchased this add-on.";
        }

        if(GetComponent<Purchaser>().IsInitialized())
        {
            // OnInitialized makes the buy button interactable even when the check above hid it; a
            // hidden button stays invisible.
            OnInitialized();
        }

        // Set formatting
        if (!MainMenu.isTablet())
        {
            expansionBuyButton.GetComponentInChildren<Text>().resizeTextForBestFit = true;
            previewCardsButton.GetComponentInChildren<Text>().resizeTextForBestFit = true;
            expansionPurchasedText.GetComponent<Text>().resizeTextForBestFit = true;
            oneLineDescPanel.GetComponentInChildren<Text>().resizeTextForBestFit = true;
            expansionPriceText.GetComponent<Text>().resizeTextForBestFit = true;
            mainDescPanel.GetComponentInChildren<Text>().resizeTextForBestFit = true;
            // On phones the sample photo is hidden instead of resized.
            samplePhotoPanel.gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
