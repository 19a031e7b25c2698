using UnityEngine;

/// <summary>
/// Static flags shared across scenes that gate game buttons and app buttons during transitions and
/// web views.
/// </summary>
public class BtnActController : MonoBehaviour {

    /// <summary>
    /// Normal----→Scene → ゲーム内ボタン ON , アプリ内ボタン ON , 場面移行FLG False
    /// WebView----→WebView表示  ボタンOFF     場面移行FLG True
    /// なし----→遷移中 全部のボタン OFF , 場面移行FLG False
    /// </summary> 
    public static bool GameButtonFlg { get; set; }
    public static bool AppButtonFlg { get; set; }
    public static bool WebViewFlg { get; set; }

    // Use this for initialization
    void Start () {
        WebViewFlg = false;
	}

    public static void ButtonPushFlag(bool AppFlg, bool GameFlg)
    {
        AppButtonFlg = AppFlg;
        GameButtonFlg = GameFlg;
    }

    /// <summary>
    /// Sets both flags to the same value, e.g. false during a transition.
    /// </summary>
    public static void ButtonPushFlag(bool AllButtonFlg)
    {
        AppButtonFlg = AllButtonFlg;
        GameButtonFlg = AllButtonFlg;
    }
}
