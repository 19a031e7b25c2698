/*
 * Runs the game-over screen. On start it switches to the game-over music and shows one of four
 * logos, chosen by the ending number AppManager holds. It then clears that number. For the three
 * alternative endings, the logo's collider is enabled after a delay, so the logo only becomes
 * tappable once that time has passed. Leaving the screen fades out and then opens the Load scene
 * with Title stored as the target.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// the Gameover scene script
/// </summary>
public class GameOver : MonoBehaviour
{

    #region instance

    public GameObject goFadeIn;
    public TweenAlpha twaFadeIn;
    public GameObject goFade;
    public TweenAlpha twaFade;
    public UISprite uisMask;
    public GameObject goMask;
    public UISprite uisGameOverLogo;
    public TweenPosition twpLogoParrent;
    public GameObject goGoTitleBtn;

    /// <summary>
    /// Normal End
    /// </summary>
    public GameObject goGameOverLogo;

    /// <summary>
    /// Bed End Little by little(だんだんとバッド)
    /// </summary>
    public GameObject goBadEndLogo1;

    /// <summary>
    /// Bed End Touto Hakai (盗倒破壊)
    /// </summary>
    public GameObject goBadEndLogo2;

    /// <summary>
    /// Wait Please later Bed End (後日バッドエンド)
    /// </summary>
    public GameObject goBadEndLogo3;

    /// <summary>
    /// ゲームオーバー演出番号
    /// </summary>
    private int iGameOverEffectNo;
    #endregion


    #region unity core method

    private void Start()
    {
        // The track is registered under the key that _Play uses two calls later; stopping all
        // sounds in between leaves it as the only sound started here.
        AudioManager.instance._SetData("gameover", enumSoundType.BGM, false, 0.5f,false);
        AudioManager.instance._ALLSoundStop();
        AudioManager.instance._Play("gameover");

        setEffectGameOver(AppManager.instance.iGameOverNo);
        // Reset after reading, so a later visit falls back to the normal logo unless a new number
        // is set first.
        AppManager.instance.iGameOverNo = 0;

        // Any value other than 1, 2 or 3, including the reset 0, shows the normal logo and starts
        // no collider coroutine.
        switch (iGameOverEffectNo)
        {
            case 1:
                goBadEndLogo1.SetActive(true);
                // The string overload of StartCoroutine passes one argument, here the logo number
                // that sc_ColBtnAct switches on.
                StartCoroutine("sc_ColBtnAct", 1);
                break;
            case 2:
                goBadEndLogo2.SetActive(true);
                StartCoroutine("sc_ColBtnAct", 2);
                break;
            case 3:
                goBadEndLogo3.SetActive(true);
                StartCoroutine("sc_ColBtnAct", 3);
                break;
            default:
                goGameOverLogo.SetActive(true);
                break;
        }

        // When bkakinNoAd is false, banner slot 1 is hidden and slot 2 is shown; otherwise the
        // banners are left as they are.
        if (!AppManager.instance.bkakinNoAd)
        {
            AdsManager.instance.ctrlShowBanner(1, false);
            AdsManager.instance.ctrlShowBanner(2, true);
        }
    }

    #endregion


    #region method

    /// <summary>
    /// ゲームオーバー画面演出番号
    /// </summary>
    /// <param name="iNo"></param>
    private void setEffectGameOver(int iNo)
    {
        iGameOverEffectNo = iNo;
    }

    /// <summary>
    /// unity standard フェードイン/フェードアウト
    /// </summary>
    /// <param name="bFadeIn"></param>
    /// <param name="fDuration"></param>
    /// <param name="fStartDelay"></param>
    private void fadeInOut(bool bFadeIn, float fDuration = 2f, float fStartDelay = 0f)
    {
        // フェードイン
        if (bFadeIn)
        {
            // The fade-in has its own tween. It is reset first so a reused tween starts again from
            // its initial alpha, and it is configured and activated before it plays.
            twaFadeIn.ResetToBeginning();
            twaFadeIn.duration = fDuration;
            twaFadeIn.delay = fStartDelay;
            goFadeIn.SetActive(true);
            twaFadeIn.PlayForward();
            // Returning here leaves the fade-out tween untouched when fading in.
            return;
        }
        // フェードアウト
        twaFade.ResetToBeginning();
        twaFade.duration = fDuration;
        twaFade.delay = fStartDelay;

        goFade.SetActive(true);
        twaFade.PlayForward();
    }

    /// <summary>
    /// 場面遷移用メソッド
    /// </summary>
    /// <param name="bShow"></param>
    /// <param name="iDepth"></param>
    private void setAllNotActive(bool bShow, int iDepth = 7000)
    {
        // The mask is layered at iDepth (7000 by default) and shown or hidden by bShow.
        uisMask.depth = iDepth;
        goMask.SetActive(bShow);
    }

    /// <summary>
    /// ゲームオーバーロゴ変更
    /// </summary>
    public void changeGameOverLogo()
    {
        // Swaps the logo sprite and enables the position tween on the logo's parent.
        uisGameOverLogo.spriteName = "gameover_logo_2";
        twpLogoParrent.enabled = true;
    }

    public void screenGoTitleBtn()
    {
        goGoTitleBtn.SetActive(true);
    }

    /// <summary>
    /// タイトル画面に遷移する（広告表示）
    /// </summary>
    public void goToTitle()
    {
        // Starts by name the coroutine that performs the delayed scene change.
        StartCoroutine("scGoToResult");
    }

    private IEnumerator scGoToResult()
    {
        // A 3-second fade-out with the mask raised, then a 3.5-second wait, so the fade has
        // finished before the scene request.
        fadeInOut(false, 3f, 0f);
        goMask.SetActive(true);
        yield return new WaitForSeconds(3.5f);

        // Title is stored as the target before setMoveScene opens the Load scene.
        AppManager.instance.strLoadScene = "Title";
        AppManager.instance.setMoveScene("Load");
    }
    private IEnumerator sc_ColBtnAct(int iBtnNo)
    {
        // After 2.1 seconds the chosen logo's BoxCollider is enabled; numbers outside 1 to 3 do
        // nothing.
        yield return new WaitForSeconds(2.1f);

        switch (iBtnNo)
        {
            case 1:
                goBadEndLogo1.GetComponent<BoxCollider>().enabled =true;
                break;
            case 2:
                goBadEndLogo2.GetComponent<BoxCollider>().enabled =true;
                break;
            case 3:
                goBadEndLogo3.GetComponent<BoxCollider>().enabled = true;
                break;
        }
    }
    #endregion
}
