using UnityEngine;

public class annasakupuru : MonoBehaviour 
{
	TweenPosition	twaObj;
	public float	fIntervalQ = 0.8f;
    void Awake() 
	{
		twaObj = gameObject.GetComponent<TweenPosition>();
	}
	
	void Start () 
	{
		annasakuDownEffect();
	}
	
	public void annasakuDownEffect()
	{
		float fRand = UnityEngine.Random.Range(0.5f, 1.0f);
		if(fIntervalQ < fRand)
		{
			twaObj.enabled = false;
			twaObj.ResetToBeginning();
			twaObj.enabled = true;
			Invoke("annasakuDownEffect", fRand);
			return;
		}
		twaObj.enabled = false;
		
		Invoke("annasakuDownEffect", fRand);
	}
}
