/*
 * Displays a card's player type as a texture on the indicator object, and on non-tablet screens
 * enlarges that indicator once at start.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUDPlayerType : MonoBehaviour
{
    public Texture naturalTexture;
    public Texture cyborgTexture;
    public Texture robotTexture;
    public GameObject playerTypeIndicator;
    public CardController.PlayerTypes playerType;

    /// <summary>
    /// Keeps the type in the public field and swaps the indicator's texture. A type other than
    /// Cyborg, Natural or Robot leaves texture null, which clears the main texture.
    /// </summary>
    public void SetPlayerType(CardController.PlayerTypes playerType)
    {
        this.playerType = playerType;
        Texture texture = null;
        switch (playerType)
        {
        case CardController.PlayerTypes.Cyborg: texture = cyborgTexture; break;
        case CardController.PlayerTypes.Natural: texture = naturalTexture; break;
        case CardController.PlayerTypes.Robot: texture = robotTexture; break;
        }
        playerTypeIndicator.GetComponent<Renderer>().material.mainTexture = texture;
    }

	void Start ()
	{
        if (!MainMenu.isTablet())
        {
            // Widens x by 1.65 and z by 1.35. For example, a scale of (1, 1, 1) becomes (1.65, 1,
            // 1.35).
            Vector3 scaleChange = new Vector3(playerTypeIndicator.transform.localScale.x * 1.65f, playerTypeIndicator.transform.localScale.y, playerTypeIndicator.transform.localScale.z * 1.35f);
            playerTypeIndicator.transform.localScale = scaleChange;
        }
	}
	
	void Update ()
	{
	}
}
