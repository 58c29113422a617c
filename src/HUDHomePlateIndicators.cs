/*
 * Sizes and positions the five home-plate indicators in the opponent HUD, and keeps each one in
 * step with the opponent's pawn in the same array slot. Start runs once and widens and shifts the
 * indicators on non-tablet screens. Adjust is called from outside, from the opponent board. It
 * shows or hides each indicator to match its pawn, copies the pawn's color and labels it with the
 * pawn's hit type. Disable hides every indicator, so nothing is shown until the first Adjust.
 * indicators is indexed by pawn position, so it needs at least as many entries as
 * opponentHomePlatePawns.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUDHomePlateIndicators : MonoBehaviour
{
    public GameObject[] indicators;
    public GameObject[] opponentHomePlatePawns;

	void Start ()
	{
        // Only non-tablet layouts are changed. This block reads indicators[0] to indicators[4], so
        // at least five indicators must be assigned.
        if (!MainMenu.isTablet())
        {
            for (int i = 0; i < indicators.Length; i++)
            {
                // Scales x by 1.70 and z by 2.14 and leaves y alone. For example, a local scale of
                // (1, 1, 1) becomes (1.70, 1, 2.14).
                Vector3 indScaleChange = new Vector3(indicators[i].transform.localScale.x * 1.70f, indicators[i].transform.localScale.y, indicators[i].transform.localScale.z * 2.14f);
                indicators[i].transform.localScale = indScaleChange;
                Vector3 indPosChange = new Vector3(indicators[i].transform.localPosition.x, indicators[i].transform.localPosition.y, indicators[i].transform.localPosition.z - 0.5f);
                indicators[i].transform.localPosition = indPosChange;
            }

            // Each indicator gets its own x offset after the shared z shift. The first two move
            // right (+1.58, +0.91) and the next two move left (-0.95, -1.66).
            Vector3 posChange = new Vector3(indicators[0].transform.localPosition.x + 1.58f, indicators[0].transform.localPosition.y, indicators[0].transform.localPosition.z);
            indicators[0].transform.localPosition = posChange;
            posChange = new Vector3(indicators[1].transform.localPosition.x + 0.91f, indicators[1].transform.localPosition.y, indicators[1].transform.localPosition.z);
            indicators[1].transform.localPosition = posChange;
            posChange = new Vector3(indicators[2].transform.localPosition.x - 0.95f, indicators[2].transform.localPosition.y, indicators[2].transform.localPosition.z);
            indicators[2].transform.localPosition = posChange;
            posChange = new Vector3(indicators[3].transform.localPosition.x - 1.66f, indicators[3].transform.localPosition.y, indicators[3].transform.localPosition.z);
            indicators[3].transform.localPosition = posChange;
            // indicators[4] takes its position from indicators[3] after that indicator has already
            // moved, ending 1.85 further left of it. Its own earlier x and z are replaced.
            posChange = new Vector3(indicators[3].transform.localPosition.x - 1.85f, indicators[3].transform.localPosition.y, indicators[3].transform.localPosition.z);
            indicators[4].transform.localPosition = posChange;
        }
    }
	
	void Update () {
	}

    /// <summary>
    /// Pairs indicators[i] with opponentHomePlatePawns[i]. A pawn that is not active in the
    /// hierarchy hides its indicator.
    /// </summary>
    public void Adjust()
    {
        for (int i = 0; i < opponentHomePlatePawns.Length; i++)
        {
            if (opponentHomePlatePawns[i].activeInHierarchy)
            {
                indicators[i].gameObject.SetActive(true);
                // Copying the pawn's material color lets the indicator match the runner it stands
                // for.
                indicators[i].GetComponent<Renderer>().material.color = opponentHomePlatePawns[i].GetComponent<Renderer>().material.color;

                // set text
                switch (opponentHomePlatePawns[i].GetComponent<PawnController>().GetHitType())
                {
                    case CardController.HitTypes.Single:
                        indicators[i].GetComponentInChildren<TextMesh>().text = "S";
                        break;
                    case CardController.HitTypes.Double:
                        indicators[i].GetComponentInChildren<TextMesh>().text = "D";
                        break;
                    case CardController.HitTypes.Triple:
                        indicators[i].GetComponentInChildren<TextMesh>().text = "T";
                        break;
                    case CardController.HitTypes.HomeRun: 
                        indicators[i].GetComponentInChildren<TextMesh>().text = "HR";
                        break;
                    case CardController.HitTypes.Walk:
                        indicators[i].GetComponentInChildren<TextMesh>().text = "W";
                        break;
                    case CardController.HitTypes.None: 
                        // A pawn with no hit type clears the label instead of keeping an old
                        // letter.
                        indicators[i].GetComponentInChildren<TextMesh>().text = string.Empty;
                        break;
                        
                }
            }
            else
            {
                indicators[i].gameObject.SetActive(false);
            }
        }
    }

    public void Disable()
    {
        // Hides every indicator whatever the pawn states are. Awake of the opponent board uses
        // this to start from a blank display.
        for (int i = 0; i < indicators.Length; i++)
        {
            indicators[i].gameObject.SetActive(false);
        }
    }
}
