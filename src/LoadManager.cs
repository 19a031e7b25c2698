using UnityEngine;

/// <summary>
/// Script of the "Load" scene: every scene change passes through here and goes on to
/// AppManager.strLoadScene.
/// </summary>
public class LoadManager : MonoBehaviour
{
	void Start () {
		// 前のシーンのリソースを解放してから次のシーンへ
		Resources.UnloadUnusedAssets();
		AppManager.instance.setMoveScene(AppManager.instance.strLoadScene);
	}
}
