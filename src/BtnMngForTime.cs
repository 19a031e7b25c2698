/*
 * Works the same way as BtnMng, turning a click into a SendMessage to a target chosen by tag, by
 * name, as itself or as its parent, at once or after fWaitSecond. It does not read the
 * BtnActController flags, so its clicks go through while those flags block BtnMng buttons. It
 * still clears both flags after each dispatched click, which unblocks the BtnMng buttons of both
 * modes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MyLib;
using static MyLib.MyDT;


public class BtnMngForTime : MonoBehaviour
{
	TimeManager tmTimeMng;

	//起動するまでブロック
	public bool bWait;

	public bool bGameMode;                      //ゲーム中のボタン設定
	public bool bAppMode;                       //ゲーム外のボタン設定

	//送り先の切り替え
	public MyDT.EnumBtnTarget BtnTarget;

	//（その他）の際の送り先オブジェクト指定
	public string strTOName;
	//送り先の関数指定
	public string strFuncName;
	//メッセージで送る引数
	public string[] strArrArg = new string[0];

	//タイマー
	[SerializeField]
	private float fWaitSecond = 0.5f;
	//押したどうか
	bool bIsHover = false;
	//送り先オブジェクト格納用
	GameObject goTarget;

	//test用
	GameObject test;

	void OnClick()
	{
		// Called on every click, including those that stop at the empty-name check.
		TimeManager.instance.startAdCount(0);
		// An empty strFuncName ends the click without touching the global flags.
		if (string.Empty == strFuncName)
		{
			return;
		}

		//やり初めた行いです。
		switch (BtnTarget)
		{
			case MyLib.MyDT.EnumBtnTarget.AppManager:
				goTarget = GameObject.FindGameObjectWithTag("AppManager");
				break;
			case MyLib.MyDT.EnumBtnTarget.SceneManager:
				goTarget = GameObject.FindGameObjectWithTag("SceneManager");
				break;
			case MyLib.MyDT.EnumBtnTarget.SocialManager:
				goTarget = GameObject.FindGameObjectWithTag("SocialManager");
				break;
			case MyLib.MyDT.EnumBtnTarget.Other:
				goTarget = GameObject.Find(strTOName);
				break;
			case MyLib.MyDT.EnumBtnTarget.Self:
				goTarget = gameObject;
				break;
			case MyLib.MyDT.EnumBtnTarget.Parrent:
				// A button without a parent object throws here when BtnTarget is Parrent.
				goTarget = gameObject.transform.parent.gameObject;
				break;
			case MyLib.MyDT.EnumBtnTarget.BgScript:
				goTarget = GameObject.FindGameObjectWithTag("BgScript");
				break;
		}
		// When the lookup finds no target, the click ends here and the global flags stay as they
		// were.
		if (null == goTarget)
		{
			return;
		}
		//ここからは本当に送る
		if (bWait)
		{
			// Only the send is delayed. The global flags below are cleared on this click's frame.
			StartCoroutine("scOnClick");
		}
		else
		{
			if (0 < strArrArg.Length)
			{
				// Arguments go as a single string[] parameter, so the receiving method must accept
				// one.
				goTarget.SendMessage(strFuncName, strArrArg);
			}
			else
			{
				goTarget.SendMessage(strFuncName);
			}
		}
		// Clears the game-mode and app-mode blocks even though this class never checks them.
		BtnActController.GameButtonFlg = false;
		BtnActController.AppButtonFlg = false;
	}

	private IEnumerator scOnClick()
	{
		// The wait uses scaled game time, the same as in BtnMng.
		yield return new WaitForSeconds(fWaitSecond);
		//引数がある人
		if (0 < strArrArg.Length)
		{
			//MonoBehaviourを継承しているオブジェクトの関数を呼び出す関数
			//日本語で言うならメソッド実装
			//goは送り先のオブジェクトをコピーしてます
			//sendMessageで一度、一時バッファに該当関数を登録して
			goTarget.SendMessage(strFuncName, strArrArg);
		}
		//引数がいらない場合
		else 
		{
			//これは引数なし版
			goTarget.SendMessage(strFuncName);
		}
	}
}
