/*
 * Replays the TweenPosition at random intervals: each call picks a delay of 0.5 to 1.0 seconds,
 * restarts the tween or stops it, and schedules itself again after that delay.
 */
using UnityEngine;

public class annasakupuru : MonoBehaviour 
{
	TweenPosition	twpObj;
	public float	fIntervalQ = 0.8f;
    void Awake() 
	{
		twpObj = gameObject.GetComponent<TweenPosition>();
	}
	
	void Start () 
	{
		annasakuDownEffect();
	}
	
	public void annasakuDownEffect()
	{
		float fRand = UnityEngine.Random.Range(0.5f, 1.0f);
		// With fIntervalQ at 0.8, only draws above 0.8 restart the tween from its start, about 40%
		// of the 0.5 to 1.0 range. Otherwise the tween is disabled.
		if(fIntervalQ < fRand)
		{
			twpObj.enabled = false;
			twpObj.ResetToBeginning();
			twpObj.enabled = true;
			Invoke("annasakuDownEffect", fRand);
			return;
		}
		twpObj.enabled = false;
		
		Invoke("annasakuDownEffect", fRand);
	}
}
