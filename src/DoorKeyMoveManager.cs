/*
 * Slides the door key object left or right between three stops around its starting x. rightMove
 * and leftMove both go through moveTween, which retargets the object's TweenPosition and plays it.
 * TalkObj holds the widgets of one talk window, and its constructor sets every reference to null.
 */
using UnityEngine;
using MyLib;
public class DoorKeyMoveManager : MonoBehaviour {
	TweenPosition twpDoorKey;
	Transform tThis;
	/// <summary>
	/// Current stop: -1 is left, 0 is centre and 1 is right.
	/// </summary>
	int iPosNo = 0;
	/// <summary>
	/// Distance between stops in local units; the left value is negative.
	/// </summary>
	float fRightMoveAdd = 39.1f;
	float fLeftMoveAdd = -39.1f;
	float fCenterX;
	void Start () {
		twpDoorKey = this.gameObject.GetComponent<TweenPosition>();
		// The starting x becomes the centre stop, so the object must sit there when Start runs.
		fCenterX = this.gameObject.transform.localPosition.x;
	}
	public void rightMove(){
		moveTween("Right");
	}
	public void leftMove(){
		moveTween("Left");
	}
	private void moveTween( string sPos ){
		// The tween starts from the current position, so a step taken mid-tween continues from
		// where the key is, and ends on the stop that iPosNo names.
		twpDoorKey.from.x = this.gameObject.transform.localPosition.x;
		switch( sPos ){
		case "Right":
			if(iPosNo==-1 || iPosNo == 0){		// 今の位置が左か真ん中だったら
				twpDoorKey.ResetToBeginning();
				iPosNo++;
				// From centre, iPosNo becomes 1 and the target is centre + 39.1; from left, it
				// becomes 0 and the target is the centre.
				twpDoorKey.to.x = fCenterX + iPosNo * fRightMoveAdd;
			}else {
				// The key is already at the right stop, so nothing plays and it stays put.
				iPosNo = 1;
				return;
			}
			break;
		case "Left":
			if(iPosNo==1 || iPosNo == 0){		// 今の位置が右か真ん中だったら
				twpDoorKey.ResetToBeginning();
				iPosNo--;
				// The two negatives cancel. From centre, iPosNo becomes -1 and the target is
				// centre - (-1 × -39.1) = centre - 39.1; from right, it becomes 0 and the target
				// is the centre.
				twpDoorKey.to.x = fCenterX - iPosNo * fLeftMoveAdd;
			}else {
				iPosNo = -1;
				return;
			}
			break;
		}
		twpDoorKey.PlayForward();	// 動きを入力して実行。
	}
}
public class TalkObj {
	public GameObject goParrent;
	public GameObject goTextBoxBg;
	public GameObject goFullLabel;
	public UILabel uilFullLabel;
	public GameObject goFullBodyBase;
	public UISprite uisFullBodyBase;
	public UISprite uisFullBodyFace;
	public UISprite uisFullBodyArm;
	public GameObject goFaceIconBase;
	public UISprite uisFaceIconBase;
	public UISprite uisFaceIconFace;
	public TalkObj(){
		this.goParrent = null;
		this.goTextBoxBg = null;
		this.goFullLabel = null;
		this.uilFullLabel = null;
		this.goFullBodyBase = null;
		this.uisFullBodyArm = null;
		this.goFaceIconBase = null;
		this.uisFullBodyBase = null;
		this.uisFullBodyFace = null;
		this.uisFaceIconBase = null;
		this.uisFaceIconFace = null;
	}
}
