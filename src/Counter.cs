using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/*
 * \brief Animates a dial to update a numeric value 
 */ 
public class Counter : MonoBehaviour
{
	public int maxValue;
	public int offset;
	public float minSpeed = 0.2f;
	public float maxSpeed = 10.0f;
	public float pauseDuration = 1f;
	public float minRollExponent = 0.4f;
	public float maxRollExponent = 0.5f;
	private Mesh mesh;
	private Material material;
	private int startValue;
	public int targetValue;         // the number you're counting to
	protected float currentValue;   // the number being displayed
	private bool isTargetValueReached;
	private bool isPaused;
	private float blendAmount;
	private float pauseStartTime;
    
	// Gets the current value of the counter
	// Can be used anywhere, outside of the animator function, to get the current count
	public virtual int GetValue()
	{
		// Truncates the blended value, so mid-roll this lags the target, e.g. 4.7 with offset 2
		// gives 2.
		return (int)currentValue - offset;
	}

	// Sets the target value of the counter and waits until that value is reached
	public virtual IEnumerator SetValue(int newTarget)
	{
		// The coroutine only finishes once the display has reached the new target.
		targetValue = newTarget + offset;
		InitNextRound();

        // Wait until the target number is reached
		yield return new WaitUntil(() => isTargetValueReached);
	}

	private void InitNextRound()
	{
		startValue = (int)currentValue;
		isTargetValueReached = false;
		blendAmount = 0f;
		isPaused = false;
	}

    // Restore the data from the previous game
    public void Restore()
    {
        // -99 marks a value that was never saved, so a saved score of -99 would not be restored.
        int isExisting = PlayerPrefs.GetInt(gameObject.name + "_currentValue", -99);
        if (isExisting != -99)
        {
            StartCoroutine(SetValue(PlayerPrefs.GetInt(gameObject.name + "_currentValue")));
        }
    }

    // Save out the data needed to restore the game to the current state
	public void Save()
	{
        // Inactive counters do not save, leaving any earlier stored value in place.
        if (gameObject.activeInHierarchy == true)
		    PlayerPrefs.SetInt(gameObject.name + "_currentValue", GetValue());
	}

	private void Start()
	{
        material = gameObject.GetComponent<MeshRenderer>().material;
        
        if (material != null)
		    InitNextRound();
	}

	private void UpdateDisplay()
	{
		// Between 0.0 and 1.0, where 0 is either at the value limit (min/max) and 1 is when the current/target values are dead center
		// Meant for getting the ratio of how close we are from either side
		float proximity = 1f - Mathf.Abs(Mathf.InverseLerp(startValue, targetValue, currentValue ) - 0.5f ) * 2f;
	
		float speed = Mathf.Lerp(minSpeed, maxSpeed, proximity);
        // delta goes toward 1 only when at least 10 units from both ends, and the exponent then
        // moves toward minRollExponent.
        float delta = Mathf.Clamp(Mathf.Abs(startValue - currentValue) / 10f, 0, 1);
        delta *= Mathf.Clamp(Mathf.Abs(targetValue - currentValue) / 10f, 0, 1);

        float rollExponent = Mathf.Lerp(maxRollExponent, minRollExponent, delta);

        if (material != null)
		{
			if (!isTargetValueReached)
			{
				// Dividing by the distance makes speed counts per second; if start equals target
				// this divides by zero and blendAmount does not become a finite number.
				blendAmount += Time.deltaTime * (speed / Mathf.Abs(startValue - targetValue));
				currentValue = Mathf.Lerp(startValue, targetValue, blendAmount);
				material.SetFloat("_Amount", currentValue);
				material.SetFloat("_Rollexponent", rollExponent);

				if (blendAmount >= 1)
					isTargetValueReached = true;
			}
			else if (!isPaused)
			{
				isPaused = true;
				pauseStartTime = Time.timeSinceLevelLoad;
			}
			else if (Time.timeSinceLevelLoad - pauseStartTime >= pauseDuration)
				InitNextRound();
		}
    }

    private void Update()
    {
        // Between 0.0 and 1.0, where 0 is either at the value limit (min/max) and 1 is when the current/target values are dead center
        // Meant for getting the ratio of how close we are from either side
        float proximity = 1f - Mathf.Abs(Mathf.InverseLerp(startValue, targetValue, currentValue) - 0.5f) * 2f;

        float speed = Mathf.Lerp(minSpeed, maxSpeed, proximity);
        float delta = Mathf.Clamp(Mathf.Abs(startValue - currentValue) / 10f, 0, 1);
        delta *= Mathf.Clamp(Mathf.Abs(targetValue - currentValue) / 10f, 0, 1);

        float rollExponent = Mathf.Lerp(maxRollExponent, minRollExponent, delta);

        if (material != null)
        {
            if (!isTargetValueReached)
            {
                blendAmount += Time.deltaTime * (speed / Mathf.Abs(startValue - targetValue));
                currentValue = Mathf.Lerp(startValue, targetValue, blendAmount);
                material.SetFloat("_Amount", currentValue);
                material.SetFloat("_Rollexponent", rollExponent);

                if (blendAmount >= 1)
                    isTargetValueReached = true;
            }
            else if (!isPaused)
            {
                isPaused = true;
                pauseStartTime = Time.timeSinceLevelLoad;
            }
            else if (Time.timeSinceLevelLoad - pauseStartTime >= pauseDuration)
                InitNextRound();
        }
    }
}
