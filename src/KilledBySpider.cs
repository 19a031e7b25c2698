using UnityEngine;

/// <summary>
/// Component on the prefab "Effect/KilledBySpider": when the prefab's Fade tween ends, the game
/// goes to the GameOver scene through Load. stg8 removes goToGameOver to use only the visual.
/// </summary>
public class KilledBySpider : MonoBehaviour
{
	void Awake () {
		// フェード終了でゲームオーバーへ
		EventDelegate.Set(this.gameObject.transform.FindChild("Fade").gameObject.GetComponent<TweenAlpha>().onFinished, goToGameOver);
	}
	public void goToGameOver() {
		AppManager.instance.strLoadScene = "GameOver";
		AppManager.instance.setMoveScene("Load");
	}
}
