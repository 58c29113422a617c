/*
 * Shows or hides the visitor-save prompt every frame based on the game state in the
 * GameControlScript on the same object, and lays the prompt out for non-tablet screens. Awake
 * hides the prompt, Start enlarges and repositions it on non-tablet devices, and from then on
 * Update controls its visibility, so a SetActive call made elsewhere is overridden on the next
 * frame. The refuse button hands off to GameControlScript.
 */
using UnityEngine;
using UnityEngine.UI;

public class VisitorsSavePromptController : MonoBehaviour
{
	public GameObject mainCamera;
	public GameObject visitorsSavePrompt;

    /// <summary>
    /// Anchors the prompt to a screen edge or corner and offsets it by half its current size plus 5
    /// units, so with a centred pivot the panel sits 5 units inside that edge; for example, a
    /// 200×100 panel at TopRight ends at (-105, -55).
    /// </summary>
    void SetTutorialPanelPosition(VistorSavePanelPosition position)
    {
	    switch (position)
	    {
		    case VistorSavePanelPosition.TopRight:
			    visitorsSavePrompt.GetComponent<RectTransform>().anchorMax = new Vector2(1, 1);
			    visitorsSavePrompt.GetComponent<RectTransform>().anchorMin = new Vector2(1, 1);
			    visitorsSavePrompt.GetComponent<RectTransform>().anchoredPosition = new Vector2(-visitorsSavePrompt.GetComponent<RectTransform>().rect.width/2f - 5f, -visitorsSavePrompt.GetComponent<RectTransform>().rect.height/2f - 5f);
			    break;
		    
		    case VistorSavePanelPosition.CenterRight:
			    visitorsSavePrompt.GetComponent<RectTransform>().anchorMax = new Vector2(1, 0.5f);
			    visitorsSavePrompt.GetComponent<RectTransform>().anchorMin = new Vector2(1, 0.5f);
			    visitorsSavePrompt.GetComponent<RectTransform>().anchoredPosition = new Vector2(-visitorsSavePrompt.GetComponent<RectTransform>().rect.width/2f - 5f, 0f);
			    break;
		    
		    case VistorSavePanelPosition.CenterLeft:
			    visitorsSavePrompt.GetComponent<RectTransform>().anchorMax = new Vector2(0, 0.5f);
			    visitorsSavePrompt.GetComponent<RectTransform>().anchorMin = new Vector2(0, 0.5f);
			    visitorsSavePrompt.GetComponent<RectTransform>().anchoredPosition = new Vector2(visitorsSavePrompt.GetComponent<RectTransform>().rect.width/2f + 5f, 0f);
			    break;
		    
		    // Center alone sets the position before the anchors, and it adds no margin.
		    case VistorSavePanelPosition.Center:
			    visitorsSavePrompt.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
			    visitorsSavePrompt.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
			    visitorsSavePrompt.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
			    break;
		    
		    case VistorSavePanelPosition.BottomLeft:
			    visitorsSavePrompt.GetComponent<RectTransform>().anchorMax = new Vector2(0, 0);
			    visitorsSavePrompt.GetComponent<RectTransform>().anchorMin = new Vector2(0, 0);
			    visitorsSavePrompt.GetComponent<RectTransform>().anchoredPosition = new Vector2(visitorsSavePrompt.GetComponent<RectTransform>().rect.width/2f + 5f, visitorsSavePrompt.GetComponent<RectTransform>().rect.height/2f + 5f);
			    break;
		    
		    case VistorSavePanelPosition.BottomRight:
			    visitorsSavePrompt.GetComponent<RectTransform>().anchorMax = new Vector2(1, 0);
			    visitorsSavePrompt.GetComponent<RectTransform>().anchorMin = new Vector2(1, 0);
			    visitorsSavePrompt.GetComponent<RectTransform>().anchoredPosition = new Vector2(-visitorsSavePrompt.GetComponent<RectTransform>().rect.width/2f - 5f, visitorsSavePrompt.GetComponent<RectTransform>().rect.height/2f + 5f);
			    break;
		    
		    case VistorSavePanelPosition.BottomCenter:
			    visitorsSavePrompt.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0);
			    visitorsSavePrompt.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0);
			    visitorsSavePrompt.GetComponent<RectTransform>().anchoredPosition = new Vector2(0.0f, visitorsSavePrompt.GetComponent<RectTransform>().rect.height/2f + 5f);
			    break;
	    }
    }

    /// <summary>
    /// Only BottomLeft is used within this class.
    /// </summary>
    enum VistorSavePanelPosition
    {
	    TopRight, Center, CenterRight, CenterLeft, BottomLeft, BottomRight, BottomCenter
    }

    public void RefuseVisitorSaveButtonPressed()
    {
	    // Needs a GameControlScript on this same GameObject.
	    GetComponent<GameControlScript>().RefuseVisitorSave();
    }

    void Awake()
	{
		// Hidden from the start so it never shows before the first Update decides.
		visitorsSavePrompt.gameObject.SetActive(false);
	}

    void Start()
    {
		// PC Dev Version
		if (!MainMenu.isTablet())
		{
			// Grows the panel to 1.2 times its width and 1.6 times its height, so 300×100 becomes
			// 360×160. This runs before positioning so the BottomLeft offsets use the enlarged
			// size.
			visitorsSavePrompt.GetComponent<RectTransform>().sizeDelta = new Vector2(visitorsSavePrompt.GetComponent<RectTransform>().rect.width * 1.2f, visitorsSavePrompt.GetComponent<RectTransform>().rect.height * 1.6f);
			SetTutorialPanelPosition(VistorSavePanelPosition.BottomLeft);
			// Best fit lets the label and button text rescale to the enlarged panel.
			visitorsSavePrompt.GetComponentInChildren<Text>().resizeTextForBestFit = true;
			visitorsSavePrompt.GetComponentInChildren<Button>().GetComponentInChildren<Text>().resizeTextForBestFit = true;
		}
    }

    // Update is called once per frame
    void Update()
	{
		// can be shown when:
		// 1) 2P hotseat or normal with player team is active and game state = visitorsave
		// 2) tutorial is visitor save

		if ((mainCamera.GetComponent<CameraController>().isShowingActiveTeam() &&
		     ((GetComponent<GameControlScript>().gameType == GameTypeButton.GameTypes.Hotseat ||
		       GetComponent<GameControlScript>().gameType == GameTypeButton.GameTypes.SoloStandard ||
		       GetComponent<GameControlScript>().gameType == GameTypeButton.GameTypes.SoloAI && GetComponent<GameControlScript>().activeTeam != GameControlScript.Players.Player2 ||
		       GetComponent<GameControlScript>().gameType == GameTypeButton.GameTypes.Network && GetComponent<GameControlScript>().activeTeam == GetComponent<GameControlScript>().netMatchController.GetLocalPlayerNum()) &&
		      GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.VisitorSave)
		     || GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.TutorialVisitorSave))
		{
			// Reached in two cases. The first is when the tutorial is in its visitor-save state,
			// whatever the camera shows. The second is when the camera shows the active team, the
			// state is VisitorSave, and the turn is one this device may act on: any Hotseat or
			// SoloStandard turn, a SoloAI turn not belonging to Player2, or a Network turn whose
			// active team equals the local player number. Because && binds tighter than ||, the
			// SoloAI and Network checks each pair with their own team test.
			visitorsSavePrompt.gameObject.SetActive(true);
		}
		else
		{
			// Hiding on every other frame makes the prompt disappear as soon as the state or turn
			// changes.
			visitorsSavePrompt.gameObject.SetActive(false);
		}
	}
}
