/*
 * Blinks the UISprite by toggling it every 0.05 seconds in a coroutine. bStartEffect is true while
 * the blink runs, and titlelogotenmetu reads it so it does not interrupt a blink.
 */
using UnityEngine;
using System.Collections;

public class tenmetu : MonoBehaviour
{
	UISprite uisObj;
	public bool bStartEffect;
	// Use this for initialization
	void Start ()
	{
		uisObj = GetComponent<UISprite>();
	}

	public void tenmetuEffect()
	{
		// Starting the coroutine by name lets StopCoroutine("scTenmetuEffect") cancel it; the
		// sprite is taken in Start, so call this only after Start.
		StartCoroutine("scTenmetuEffect");
	}
	
	IEnumerator scTenmetuEffect()
	{
		bStartEffect = true;
		uisObj.enabled = true;
		yield return new WaitForSeconds(0.05f);
		uisObj.enabled = false;
		yield return new WaitForSeconds(0.05f);
		uisObj.enabled = true;
		yield return new WaitForSeconds(0.05f);
		uisObj.enabled = false;
		yield return new WaitForSeconds(0.05f);
		uisObj.enabled = true;
		yield return new WaitForSeconds(0.05f);
		uisObj.enabled = false;
		yield return new WaitForSeconds(0.05f);
		uisObj.enabled = true;
		yield return new WaitForSeconds(0.05f);
		uisObj.enabled = false;
		yield return new WaitForSeconds(0.05f);
		uisObj.enabled = true;
		yield return new WaitForSeconds(0.05f);
		uisObj.enabled = false;
		yield return new WaitForSeconds(0.05f);
		// There are 11 waits, about 0.55 seconds in all, and the sprite ends up visible.
		uisObj.enabled = true;
		yield return new WaitForSeconds(0.05f);
		bStartEffect = false;
	}
}
