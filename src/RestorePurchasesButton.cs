using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class RestorePurchasesButton : MonoBehaviour
{
    public GameObject addOnsPanel;

    public void ButtonPressed()
    {
        addOnsPanel.GetComponent<AddOnDialog>().RestorePurchases();
    }

    // Start is called before the first frame update
    void Start()
    {
        // Starts non-interactable, so ButtonPressed cannot fire until another component enables
        // it.
        GetComponent<Button>().interactable = false;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
