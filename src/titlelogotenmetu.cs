/*
 * Triggers the sibling tenmetu blink at random intervals of 0.5 to 1.5 seconds, and disables that
 * component between blinks. bLostScript records whether this script has disabled it.
 */
using UnityEngine;

public class titlelogotenmetu : MonoBehaviour 
{
	tenmetu tenmetuObj;
	public float fIntervalQ = 1.4f;
	bool	bLostScript;
    void Awake() 
	{
		tenmetuObj = gameObject.GetComponent<tenmetu>();
	}
	
	void Start () 
	{
		titlelogotenmetuEffect();
	}
	
	public void titlelogotenmetuEffect()
	{
		float fRand = UnityEngine.Random.Range(0.5f, 1.5f);
		// With fIntervalQ at 1.4, only draws above 1.4, about 10% of the range, re-enable tenmetu
		// and start a blink.
		if(fIntervalQ < fRand)
		{
			if(bLostScript && !tenmetuObj.bStartEffect)
			{
				gameObject.GetComponent<tenmetu>().enabled = true;
				gameObject.GetComponent<tenmetu>().tenmetuEffect();
				bLostScript = false;
			}
			Invoke("titlelogotenmetuEffect", fRand);
			return;
		}

		// The component is switched off only when no blink is running and this script has not
		// already switched it off.
		if(!bLostScript && !tenmetuObj.bStartEffect)
		{
			gameObject.GetComponent<tenmetu>().enabled = false;
			bLostScript = true;
		}
		Invoke("titlelogotenmetuEffect", fRand);
	}
}
