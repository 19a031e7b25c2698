/*
 * Replays this object's sprite animation from its first frame every two seconds. Awake caches the
 * component, Start runs the first call, and each call schedules the next.
 */
using UnityEngine;

/// @file   Minamo.cs
/// @brief	Minamoクラス
public class Minamo : MonoBehaviour {

	/// アニメーション
	private UISpriteAnimation uisaObj;	///< ミナモ水面オブジェクト

	//---------------------------------------------------------------------
	//! @brief  Awake
	//---------------------------------------------------------------------
	void Awake () {
		uisaObj	= this.gameObject.GetComponent<UISpriteAnimation>();
	}
	//---------------------------------------------------------------------
	//! @brief  Start
	//---------------------------------------------------------------------
	void Start () {
		MinamoFunc ();
	}
	//---------------------------------------------------------------------
	//! @brief  水面イメージ
	//---------------------------------------------------------------------
	public void MinamoFunc () {
		uisaObj.enabled = true;
		uisaObj.ResetToBeginning ();
		uisaObj.Play ();
		// Rescheduling by name keeps the loop going. Each replay starts 2 s after the last,
		// whatever the animation's own length.
		Invoke ("MinamoFunc", 2.0f);
	}
}
