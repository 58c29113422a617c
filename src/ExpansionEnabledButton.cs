/*
 * Shows an on/off switch for one expansion. Setting state stores the value and repaints the button
 * at once: the label shows the enum name and the Image turns light green or light red.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExpansionEnabledButton : MonoBehaviour {

    public enum ExpansionEnabledStates
    {
        Enabled = 0, Disabled = 1
    }

	Color32 red = new Color32(255, 184, 184, 255);
    Color32 green = new Color32(198, 255, 171, 255);

    private ExpansionEnabledStates p_state;

    public ExpansionEnabledStates state
    {
        set
        {
            p_state = value;

            // Passing true finds the Text even when its object is inactive.
            Text txt = GetComponentInChildren<Text>(true);
            txt.text = p_state.ToString();

            if (p_state == ExpansionEnabledStates.Enabled)
            {
                GetComponent<Image>().color = green;
            }
            else
            {
                GetComponent<Image>().color = red;
            }
        }
        get
        {
            return (p_state);
        }
    }

    public void ButtonPressed()
    {
        // Any state other than Disabled becomes Disabled, so repeated presses just alternate the
        // two values.
        if (state == ExpansionEnabledStates.Disabled)
        {
            state = ExpansionEnabledStates.Enabled;
        }
        else
        {
            state = ExpansionEnabledStates.Disabled;
        }
    }

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
