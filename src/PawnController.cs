/*
 * Shows, colours and hides a pawn marker that records a player's speed and hit type. Show stores
 * both values, activates the object and tints its material by speed; GetHitType and GetPlayerSpeed
 * return whatever Show last stored. Awake hides the pawn, so it stays invisible until Show is
 * called.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PawnController : MonoBehaviour
{
    public CardController.HitTypes hitType;
    public bool protectedByContact = false;
    public bool protectedByError = false;
    private readonly Color32 white = new Color32(0xFF, 0xFF, 0xFF, 0xFF);
    private readonly Color32 red = new Color32(0xFF, 0x00, 0x1A, 0xFF);
    private readonly Color32 blue = new Color32(0x13, 0xAC, 0xCB, 0xFF);
    /// <summary>
    /// Defaults to Average, so GetPlayerSpeed returns Average if it is called before any Show.
    /// </summary>
    public CardController.Speed playerSpeed = CardController.Speed.Average;
    
    void ShowWhite()
    {
        print("Entering ShowWhite():" + Time.time);
        GetComponent<Renderer>().material.color = white;
        this.gameObject.SetActive(true);
        GetComponent<Renderer>().enabled = true;
    }

    void ShowRed()
    {
        print("Entering ShowRed():" + Time.time);
        GetComponent<Renderer>().material.color = red;
        this.gameObject.SetActive(true);
        GetComponent<Renderer>().enabled = true;
    }

    void ShowBlue()
    {
        print("Entering ShowBlue():" + Time.time);
        GetComponent<Renderer>().material.color = blue;
        this.gameObject.SetActive(true);
        GetComponent<Renderer>().enabled = true;
    }

    /// <summary>
    /// Both values are stored before the colour is chosen, so the getters reflect this call even
    /// when the speed matches no case below.
    /// </summary>
    public void Show(CardController.Speed playerSpeed, CardController.HitTypes hitType)
    {
        this.playerSpeed = playerSpeed;
        this.hitType = hitType;
        this.gameObject.SetActive(true);
        // Slow maps to white, Average to blue and Fast to red; any other speed value leaves the
        // material colour as it was, though the object is still activated.
        switch (playerSpeed)
        {
            case CardController.Speed.Slow:
                ShowWhite();
                break;
            case CardController.Speed.Average:
                ShowBlue();
                break;
            case CardController.Speed.Fast:
                ShowRed();
                break;
        }
    }

    /// <summary>
    /// The reverse of the Show helpers: it deactivates the object and disables the renderer, and
    /// the Show helpers turn both back on.
    /// </summary>
    public void Hide()
    {
        this.gameObject.SetActive(false);
        GetComponent<Renderer>().enabled = false;
    }

    private void OnMouseUp()
    {
        print("PawnController OnMouseUp()");
     }

    public CardController.HitTypes GetHitType()
    {
        return hitType;
    }

    public CardController.Speed GetPlayerSpeed()
    {
        return playerSpeed;
    }

    /// <summary>
    /// Hidden at load so no pawn appears before a player's speed has been assigned through Show.
    /// </summary>
    void Awake()
    {
        Hide();
    }
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
