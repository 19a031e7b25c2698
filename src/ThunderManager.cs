/*
 * Plays thunder at random intervals. thunderPlay picks a gap of 0.1 to 7 s, runs scThunder to play
 * the sound and restart the alpha tween, then invokes itself again after that gap.
 */
using UnityEngine;
using System.Collections;

public class ThunderManager : MonoBehaviour {

	public TweenAlpha twaThisObj;
	private float fRandomSpanTime;

	// Use this for initialization
	void Start () {
		AudioManager.instance._SetData("thunder", enumSoundType.SE,  false, 1f, false);
		thunderPlay ();
	}

	private void thunderPlay(){
		fRandomSpanTime = Random.Range (0.1f, 7f);
		StartCoroutine ("scThunder");

		Invoke ("thunderPlay", fRandomSpanTime);
	}

	private IEnumerator scThunder(){
		AudioManager.instance._Play ("thunder");
		twaThisObj.ResetToBeginning ();
		twaThisObj.PlayForward ();

		yield return new WaitForSeconds (fRandomSpanTime);
	}
}
