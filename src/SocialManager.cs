/*
 * Keeps one persistent instance that opens the app's external pages, writes an inquiry mail, and
 * shares text with an image. A share request either captures a screenshot or copies a bundled
 * image into persistent storage. It then adds a store link and hashtags before passing text and
 * image to SocialConnector.Share. SNSshareFlg works as a lock: it is cleared when a share starts
 * and set again when the share ends or the image load fails, so any request made in between is
 * ignored.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System;
using System.Collections.Generic;

public class SocialManager : MonoBehaviour
{
    //レビューページのURL
    public string Android_URL = "https://review.example/android";
    public string iOS_URL = "https://review.example/ios";

    //利用規約のURL
    string kiyaku_URL = "https://app.example/smartphone_app/RulesOnUse.html";
    string syoutorihiki_URL = "https://app.example/smartphone_app/DispBaseOnSpeTrade.html";

    //メールアドレス
    public string email = string.Empty;

    //開発状況ページ
    public string AndroidDev_URL;
    public string iOSDev_URL;

    //ハッシュタグ
    public List<string> HashTag = new List<string>(){
			string.Empty
	};

    //LINE,メール送信テキスト
    public List<string> PushText = new List<string>(){
			string.Empty
	};

		//利用するファイル
		public List<string> PicturePath = new List<string> (){
			string.Empty
		};

		//////外部ファイルの場合////////
		private string MainPath = "SocialConnectorTexture/";
		 
  
    /// <summary>
    /// Hidden from the inspector; true while no share is running.
    /// </summary>
    [HideInInspector]
    public bool SNSshareFlg = true;

	/// <summary>
	/// Set while a screenshot share is being prepared and cleared in SNS_Share.
	/// </summary>
	private bool SS_Mode;
	// ファイルが存在するかどうか
	private bool file_Check;
	/// <summary>
	/// Set by the first SocialManager to wake; Instance returns it, or null before any has woken.
	/// </summary>
	static SocialManager myInstance;

	/// <summary>
	/// インスタンスが存在するかどうか
	/// </summary>
	public static SocialManager Instance {
		get { 
			return myInstance; 
		}
	}

    //------------------------------------------
    //
    //
    //------------------------------------------
    void Awake()
    {
		// A later copy, such as one in a reloaded scene, destroys itself, so only the first copy
		// survives scene changes.
		if( myInstance == null )
        {
			myInstance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    //------------------------------------------
    //
    //
    //------------------------------------------
    public void call_ReviewURL()
    {
        Application.OpenURL(Android_URL);
    }
    public void call_DevURL()
    {
        Application.OpenURL(AndroidDev_URL);
    }

	// 通常サンプルだとSS画像で利用
	public void call_SNS_Default()
	{
		call_SNS(0, string.Empty);
	}

	public void call_SNS_SS_Default()
	{
		call_SNS_SS(0, string.Empty);
	}
    //------------------------------------------
    // 外部パス
    //------------------------------------------
    public void call_SNS(int m_Index, string m_AddText)
    {
        if(!(SNSshareFlg))
        {
            return;
        }

        SNSshareFlg = false;

        // The index selects entries in both PushText and PicturePath, so both lists need an entry
        // at m_Index; the defaults hold only index 0.
        string tmpPushText = PushText[m_Index] + m_AddText;
        // The path is relative to the assets folder inside the Android package, as built in
        // IE_SettingPicPath.
        string tmpPicturePath = MainPath + PicturePath[m_Index];
        StartCoroutine(IE_SettingPicPath(tmpPushText, tmpPicturePath));
    }

    //------------------------------------------
    // スクリーンショット
    //------------------------------------------
    public void call_SNS_SS(int m_Index, string m_AddText)
    {
        if(!(SNSshareFlg))
        {
            return;
        }

        SNSshareFlg = false;

        string tmpPushText = PushText[m_Index] + m_AddText;
        // No picture path is passed, so IE_SettingPicPath takes the screenshot branch.
        StartCoroutine(IE_SettingPicPath(tmpPushText));
    }

    //------------------------------------------
    // サブパス取得
    //------------------------------------------
	private IEnumerator IE_SettingPicPath(string m_stPushText, string m_stPicPath = "")
	{
        // Fixed at 1, so SNS_Share appends only the Android link.
        int OS_Type = 1;

			// Cleared on each run; only a successful capture or copy sets it, and SNS_Share skips
			// the share without it.
			file_Check = false;

			if (string.Empty == m_stPicPath) {
					// スクリーンショット画像
					SS_Mode = true;
					string StrSSFileName = "PicSNSimg.png";
					// The capture is taken after the frame has rendered, at factor 1 (native
					// resolution). On device it is saved under persistentDataPath, which is where
					// the path below points.
					yield return new WaitForEndOfFrame ();
					Application.CaptureScreenshot (StrSSFileName, 1);
					yield return new WaitForEndOfFrame ();
					m_stPicPath = Application.persistentDataPath + "/" + StrSSFileName;
					yield return null;

					file_Check = true;
			} else {
					////////////// 外部パスから取得する場合 //////////////
					// Android
					string Path = "jar:file://" + Application.dataPath + "!/assets/" + m_stPicPath;

					// The jar:file URL reads the file from inside the Android package. The using
					// block disposes the request on every exit, including yield break.
					using (WWW www = new WWW (Path)) {
                // Waits until the load completes or 10 seconds pass, whichever comes first.
                yield return StartCoroutine(WWW_TimeOutCheck(www, 10f));

                // On a load error the lock is released and the coroutine ends without sharing.
                if (null != www.error)
								{
									Debug.Log ("DEBUG www.error" + www.error);
									SNSshareFlg = true;
									yield break;
								}

								// After a timeout with no error this is false, so file_Check stays
								// false and SNS_Share only releases the lock.
								if (www.isDone) {
										// The copy keeps the source extension and overwrites
										// earlier copies; for example, a .jpg source becomes
										// PicSNSimg.jpg.
										m_stPicPath = Application.persistentDataPath + "/" + "PicSNSimg" + System.IO.Path.GetExtension (Path);
										File.WriteAllBytes (m_stPicPath, www.bytes);

										file_Check = true;
										yield return null;
								}
						}
				}
	
		SNS_Share(OS_Type, m_stPushText, m_stPicPath);
	}

    //------------------------------------------
    //
    //
    //------------------------------------------
    private IEnumerator WWW_TimeOutCheck(WWW www, float timeout)
    {
        // Time.time is scaled game time, so the timeout stretches when timeScale is lowered and
        // never elapses at timeScale 0.
        float requestTime = Time.time;

        while (false == www.isDone)
        {
            if (Time.time - requestTime < timeout)
            {
                yield return null;
            }
            else
            {
                Debug.Log("WWW_TimeOutCheck TimeOut");
                break;
            }
        }

         yield return null;
    }    

    //------------------------------------------
    // SNSのシェアをかける。
    // @m_OSType→OS情報 Andoroid,iOS,Android,iOS,/m_Text→SNSの共有テキスト
    //------------------------------------------
		void SNS_Share(int m_OSType, string m_Text, string m_picPath)
		{

				// For example, with type 1, "Hi" becomes "Hi", then a tab, then " [Android]" and
				// Android_URL.
				if (1 == m_OSType)
						m_Text = m_Text + "\t [Android]" + Android_URL;
				else if (2 == m_OSType)
						m_Text = m_Text + "\t  [iOS]" + iOS_URL;
				else if (3 == m_OSType)
						m_Text = m_Text + "\t  [Android]" + Android_URL + "\t  [iOS]" + iOS_URL;

				// One space separates the text from the tags, and each tag adds itself plus a
				// space: tags "a" and "b" append " a b ". The default empty entry adds a single
				// space.
				if (0 < HashTag.Count)
						m_Text += " ";
				foreach (string tmpStr in HashTag) {
						m_Text = m_Text + tmpStr + " ";
				}


				if (true == SS_Mode)
				{
						SS_Mode = false;
				}

				if (true == file_Check)
				{
					// The second argument is passed as null; the store link is already in the
					// text.
					SocialConnector.Share( m_Text, null, m_picPath );

				}

				// Released in every case, whether or not anything was shared.
				SNSshareFlg = true;
		}
  

    //------------------------------------------
    // メール
    //------------------------------------------
    public void Call_Mall()
    {
        string mTitle = string.Empty;
        string mBody = string.Empty;

			// The OS label in the subject is fixed to Android.
			string mOSVersion = "Android";

			// The subject and body are escaped for the mailto URL.
			mTitle = "[問い合わせ:" + Application.productName + " [" + Application.version + "] (" + mOSVersion + ")]";
  
			// The body stays empty, and an empty email opens the mail without a recipient.
			Application.OpenURL ("mailto:" + email + "?subject=" + Uri.EscapeDataString(mTitle) + "&body=" + Uri.EscapeDataString(mBody));
    }

    //------------------------------------------
    //
    //
    //------------------------------------------
    public void call_KiyakuURL()
    {
        Application.OpenURL(kiyaku_URL);
    }

    //------------------------------------------
    //
    //
    //------------------------------------------
    public void call_SyoutorihikiURL()
    {
        Application.OpenURL(syoutorihiki_URL);
    }
}
