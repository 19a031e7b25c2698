/*
 * Turns a click on its GameObject into a SendMessage call to a target chosen in the inspector.
 * Each OnClick restarts the ad counter through TimeManager.instance, then stops if the shared
 * BtnActController flag for this button's mode is set or no function name is given. Otherwise it
 * resolves the target by tag, by name, or as itself or its parent, and sends strFuncName, with
 * strArrArg when that array is non-empty, either at once or after fWaitSecond through a coroutine.
 * Receivers such as AppManager may rewrite strArrArg between clicks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MyLib;
using static MyLib.MyDT;


public class BtnMng : MonoBehaviour
{
	TimeManager tmTimeMng;

	//起動するまでブロック
	public bool bWait;

	public bool bGameMode;                      //ゲーム中のボタン設定
	public bool bAppMode;                       //ゲーム外のボタン設定
	/// <summary>
	/// Copied from the global flag of this button's mode on each click. True blocks the click.
	/// </summary>
	bool bBtnActCommonFlg;                      //ボタンアクタイミング設定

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
		// Runs before any check, so even blocked or unnamed clicks restart the ad counter at 0.
		TimeManager.instance.startAdCount(0);

		if (bGameMode)
		{
			bBtnActCommonFlg = BtnActController.GameButtonFlg;
		}
		else if (bAppMode)
		{
			bBtnActCommonFlg = BtnActController.AppButtonFlg;
		}

		//コントロールmsg受けた時ぼたんあくと
		if (bBtnActCommonFlg)
		{
			// A blocked click returns here and leaves the global flags set, so that mode stays
			// blocked until something clears them.
			return;
		}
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
				// Other finds the first active object whose name is strTOName.
				goTarget = GameObject.Find(strTOName);
				break;
			case MyLib.MyDT.EnumBtnTarget.Self:
				goTarget = gameObject;
				break;
			case MyLib.MyDT.EnumBtnTarget.Parrent:
				// Parrent needs a parent object. On a root object, transform.parent is null and
				// this line throws.
				goTarget = gameObject.transform.parent.gameObject;
				break;
			case MyLib.MyDT.EnumBtnTarget.BgScript:
				goTarget = GameObject.FindGameObjectWithTag("BgScript");
				break;
		}
		// A tag or name lookup that finds nothing returns null and ends the click here.
		if (null == goTarget)
		{
			return;
		}
		//ここからは本当に送る
		if (bWait)
		{
			// The delayed send reads goTarget, strFuncName and strArrArg after the wait, but the
			// global flags below are cleared at once.
			StartCoroutine("scOnClick");
		}
		else
		{
			if (0 < strArrArg.Length)
			{
				//MonoBehaviourを継承しているオブジェクトの関数を呼び出す関数
				//日本語で言うならメソッド実装
				goTarget.SendMessage(strFuncName, strArrArg);
			}
			else
			{
				//これは引数なし版
				goTarget.SendMessage(strFuncName);
			}
		}
		// Clears the game-mode and app-mode blocks after sending.
		bBtnActCommonFlg = false;
		BtnActController.GameButtonFlg = false;
		BtnActController.AppButtonFlg = false;
	}

	private IEnumerator scOnClick()
	{
        // WaitForSeconds uses scaled time, so with the 0.5 default and Time.timeScale at 0 the
        // send never happens.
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
