/*
 * Drains the UISprite's fillAmount by 0.001 every 0.1 seconds through a self-repeating Invoke, so
 * a full fill of 1 takes 1000 steps, about 100 seconds.
 */
using UnityEngine;

public class jikanseigen : MonoBehaviour 
{
	UISpriteAnimation uisaObj;
	UISprite uisObj;
	float InterValQ = 0.1f;
    void Awake() 
	{
		uisObj = gameObject.GetComponent<UISprite>();
	}
	
	void Start () 
	{
		jikanseigenFunc();
	}
	
	public void jikanseigenFunc()
	{
		uisObj.fillAmount -= 0.001f;
		Invoke("jikanseigenFunc", InterValQ);
	}
}
