/*
 * Supplies three parameterless handlers that hide this object, destroy it, or send allCompScreen
 * to the object tagged SceneManager.
 */
using UnityEngine;
using DG.Tweening;
using MyLib;
using UnityEngine.UI;

public class ResetTweenManager : MonoBehaviour {

	//オンになった際、再生したいオブジェクトに子要素に移動させる
	public void resetTweenObj(){
		gameObject.SetActive(false);
	}
	
	public void destroyAfterTween(){
		Destroy(gameObject);
	}

	public void checkGalleryCompAfterTween(){
		GameObject.FindWithTag("SceneManager").SendMessage("allCompScreen");
	}
}
