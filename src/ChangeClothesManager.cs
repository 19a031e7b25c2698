/*
 * Runs the gallery screen, where tapping a character body cycles through outfits and plays short
 * talks read from the csv/Gallery table. Start loads the table once; ctrlTalk renders one row and
 * binds the tap object to setNextTalk or setEndTalk. setEndTalk closes the talk and rebinds the
 * body tap through changeTalk. changeCharaBody steps iBodyNo through nine outfits and skips those
 * whose PPManager values don't allow them. An after-story mode swaps the backgrounds, starts at
 * row 47 and ends with a thanks card after row 63, while actMask blocks input during each fade.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MyLib;
using static MyLib.MyDT;
#region ChangeClothesScene
public class ChangeClothesManager : MonoBehaviour {
	public GameObject goTopObj;
	public GameObject goMiddleObj;
	public GameObject goBottomObj;
	public GameObject goAllNonActive;
	public UISprite uisAllNonActive;
	public GameObject goBtn;
	public GameObject goFade;
	public GameObject goFadeInOut;
	public GameObject goCharaBase;
	public GameObject goBody;
	public GameObject goAfterStoryBtn;
	public GameObject goDefoBg;
	public GameObject goAfterStoryBg;
	public GameObject goImgName;
	public GameObject goTalkCommon;
	public UISprite uisImgName;
	public UISprite uisBody;
	public UISprite uisFace;
	public BtnMng bmCharaBody;
	/// <summary>
	/// True while the after-story backgrounds are shown; it decides whether speaker faces go to the
	/// icon window or to the main body face.
	/// </summary>
	bool bNowAfterStory = false;
	/// <summary>
	/// Current outfit, 1 to 9; it also picks the atlas in uiaBodyAtlas and the block of talk rows
	/// in changeTalk.
	/// </summary>
	int iBodyNo = 1;
	/// <summary>
	/// Position within the outfit's five talks, 1 to 5; changeCharaBody sets it to 0 so the next
	/// changeTalk lands on 1.
	/// </summary>
	int iChangeTalkNo = 1;
	public GameObject goTap;
	#region typer
	public GameObject goTyperText;
	TextAsset taGalleryCsvFile;
	/// <summary>
	/// Table the talk methods read: the row is the talk number and the columns are that row's
	/// fields. ctrlTalk points it at the table loaded in setCsvData.
	/// </summary>
	string[,] strStgLoadText;
	string[,] strGalleryTmpLoadText;
	public TypingTextAfter ttTypingText;
	#endregion
	public GameObject goFaceIconBase;
	public UISprite uisFaceIconBase;
	public GameObject goFullBodyBase;
	public UISprite uisFullBodyFace;
	public UISprite uisFullBodyArm;
	/// <summary>
	/// Last speaker number. setCharaIcon and setCharaFullBody compare against it so the entry tween
	/// runs only when the speaker changes; setEndTalk clears it so the first line of each talk
	/// always runs the tween.
	/// </summary>
	string strBeforeCharaNum;
	public UILabel uilFullLabel;
	public UISprite uisFaceIconFace;
	public GameObject goSkip;
	string strSkipNum;
	/// <summary>
	/// Scratch values shared by the sprite setters and changeTalk; each method writes them before
	/// reading them.
	/// </summary>
	int iTmp;
	string sTmp;
	/// <summary>
	/// Indexed by iBodyNo - 1, so it needs one atlas per outfit, nine in all.
	/// </summary>
	public UIAtlas[] uiaBodyAtlas;
	/// <summary>
	/// The table must be loaded here before ctrlTalk reads any talk row.
	/// </summary>
	void Start () {
		PPManager.instance.setComp3();	// 制限解除ワード使用項目チェック
		PPManager.instance.getPPCompCloths();	// 制限解除用衣装変更ワード
		soundinit();
		setCsvData();
	}
	#region sound
	// BGM設定（イベントで音とめる）
	void soundinit(){
		// Clears any BGM left from the previous scene, then registers both tracks and both effects
		// by name so later _Play calls can find them; only bgm7 starts here.
		AudioManager.instance._Destroy( enumSoundType.BGM , true );
		AudioManager.instance._SetData( "bgm7" , enumSoundType.BGM , false , 0.7f , true );
		AudioManager.instance._SetData( "gojitu" , enumSoundType.BGM , false , 0.7f , true );
		AudioManager.instance._SetData( "button" , enumSoundType.SE , false , 1.0f , false );
		AudioManager.instance._SetData( "cancel" , enumSoundType.SE , false , 0.3f , false );
		AudioManager.instance._Play( "bgm7" );
	}
	#endregion
	/// <summary>
	/// NGUI draws higher depth above lower, so the blocker's depth decides which widgets stay
	/// tappable; talks use 70 and fades use 20000.
	/// </summary>
	private void actMask (bool bFlg,int iDepth = 20000){
		goAllNonActive.SetActive(bFlg);
		uisAllNonActive.depth = iDepth;
	}
	void setCsvData(){
		// Loaded from a Resources folder; the parsed table becomes the source of every talk row.
		taGalleryCsvFile = Resources.Load("csv/Gallery") as  TextAsset;
		strGalleryTmpLoadText = MyCSV.CSVLoad ( ref taGalleryCsvFile );
	}
	#region afterStory
	void goToAfterStory(){
		// Fades the gallery music out over two seconds while the after-story track starts,
		// matching the two-second wait in sc_goToAfterStory.
		AudioManager.instance._StopEffect( "bgm7" , 2.0f );
		AudioManager.instance._Play( "gojitu" );
		this.StartCoroutine("sc_goToAfterStory",true);
	}
	void actFadeInOut(){
		goFadeInOut.GetComponent<TweenAlpha>().ResetToBeginning();
		goFadeInOut.GetComponent<TweenAlpha>().PlayForward();
	}
	/// <summary>
	/// bFlg true enters the after story and false returns to the gallery. The screen swap happens
	/// after the two-second fade so it stays hidden. Entering also shows the title for five seconds
	/// before talk row 47 starts.
	/// </summary>
	IEnumerator sc_goToAfterStory(bool bFlg){
		actMask(true,20000);
		actFadeInOut();
		yield return new WaitForSeconds( 2.0f );
		if(bFlg){
			bNowAfterStory = true;
			afterStoryChangeObj(true);
			// Hides a thanks card left visible from an earlier ending, so only the title fades in.
			goAfterStoryBg.transform.FindChild("ThanksCard").gameObject.SetActive(false);
			GameObject goTmp = goAfterStoryBg.transform.FindChild("AfterStoryTitle").gameObject;
			goTmp.SetActive(true);
			goTmp.GetComponent<TweenAlpha>().ResetToBeginning();
			goTmp.GetComponent<TweenAlpha>().PlayForward();
			yield return new WaitForSeconds( 5.0f );
			goTmp = null;
			ctrlTalk(47);
		} else {
			bNowAfterStory = false;
			afterStoryChangeObj(false);
		}
		yield return new WaitForSeconds( 2.0f );
		actMask(false,20000);
	}
	/// <summary>
	/// True shows only the after-story background; false restores the gallery background, buttons,
	/// character and name plate.
	/// </summary>
	void afterStoryChangeObj(bool bflg){
		goDefoBg.SetActive(!bflg);
		goAfterStoryBg.SetActive(bflg);
		goBtn.SetActive(!bflg);
		goCharaBase.SetActive(!bflg);
		goImgName.SetActive(!bflg);
	}
	IEnumerator sc_lastThanksCard(){
		actMask(true,20000);
		// The collider stays off and alpha starts at 0, so the card can't be tapped while it fades
		// in; cardBcAct turns the collider back on.
		GameObject goTmp = goAfterStoryBg.transform.FindChild("ThanksCard").gameObject;
		goTmp.GetComponent<BoxCollider>().enabled = false;
		goTmp.GetComponent<UISprite>().color = new Color32(255,255,255,0);
		goTmp.GetComponent<TweenAlpha>().ResetToBeginning();
		goTmp.SetActive(true);
		goTmp.GetComponent<TweenAlpha>().PlayForward();
		yield return new WaitForSeconds(3.0f);
		actMask(false,20000);
	}
	public void cardBcAct(){
		goAfterStoryBg.transform.FindChild("ThanksCard").gameObject.GetComponent<BoxCollider>().enabled = true;
	}
	#endregion
	void gotoGallery(){
		AudioManager.instance._StopEffect( "gojitu" , 2.0f );
		AudioManager.instance._Play( "bgm7" );
		this.StartCoroutine("sc_goToAfterStory",false);
	}
	#region talk
	/// <summary>
	/// Reads these columns from row iTalkNo: 0 text, 1 speaker, 2 face, 3 arm, 4 display mode, 5
	/// Next or End, 8 sound effect, 11 text colour and 12 skip image. A call made while the typer
	/// is still animating only speeds the typer up and leaves the tap binding unchanged.
	/// </summary>
	void ctrlTalk( int iTalkNo , bool bTypeWriterOn = true ){
		strStgLoadText = null;
		strStgLoadText = strGalleryTmpLoadText;
		actMask(true,70);
		goBtn.SetActive(false);
		goTalkCommon.SetActive(true);
		// Mode "1" shows the full body with face and arm, and "2" shows the face icon. Any other
		// value hides both, and outside the after story it still sets the main face through
		// setCharaIcon.
		if(strStgLoadText[iTalkNo,4] == "1"){
			setCharaFullBody(strStgLoadText[iTalkNo,1],strStgLoadText[iTalkNo,2],strStgLoadText[iTalkNo,3]);
		} else if (strStgLoadText[iTalkNo,4] == "2"){
			setCharaIcon(strStgLoadText[iTalkNo,1],strStgLoadText[iTalkNo,2]);
		} else {
			goFaceIconBase.SetActive(false);
			goFullBodyBase.SetActive(false);
			if(!bNowAfterStory){
				setCharaIcon(strStgLoadText[iTalkNo,1],strStgLoadText[iTalkNo,2]);
			}
		}
		setTextColor(strStgLoadText[iTalkNo,11]);
		// A named effect stops the other effects, then is registered and played. "0" only stops
		// effects, and an empty value does nothing.
		if(strStgLoadText[iTalkNo,8] != string.Empty && strStgLoadText[iTalkNo,8] != "0"){
			AudioManager.instance._Stop( enumSoundType.SE , false );
			AudioManager.instance._SetData( strStgLoadText[iTalkNo,8].ToString() , enumSoundType.SE , false ,1.0f ,false);
			AudioManager.instance._Play( strStgLoadText[iTalkNo,8].ToString());
		}
		if(strStgLoadText[iTalkNo,8] == "0" ){
			AudioManager.instance._Stop( enumSoundType.SE , false );
		}
		// タイプライター表示
		if( bTypeWriterOn ){
			// The typer is found by name the first time it is needed, after its parent is
			// activated so Find can see it.
			if( ! ttTypingText){
				goTyperText.SetActive(true);
				ttTypingText = GameObject.Find("TyperManagerAfter").GetComponent<TypingTextAfter>();
			}
			if( ! ttTypingText.bAnimeStatus ){
				uilFullLabel.text = string.Empty;
				ttTypingText.strMessageText = strStgLoadText[iTalkNo,0].ToString();
			} else {
				ttTypingText.fIntervalQ = ttTypingText.fFastSpeedText;
				return;
			}
		} else {
			if( ! ttTypingText){
				goTyperText.SetActive(true);
				ttTypingText = GameObject.Find("TyperManagerAfter").GetComponent<TypingTextAfter>();
			}
			// '@' in the table marks a line break, so "Hi@there" shows on two lines.
			uilFullLabel.text = strStgLoadText[iTalkNo,0].ToString().Replace('@','\n');
		}
		// もし次の会話があればのボタン設定
		if( strStgLoadText[iTalkNo,5] == "Next" && ! ttTypingText.bAnimeStatus ){
			// スキップ画像出す処理
			if(strStgLoadText[iTalkNo,12] == "None" || strStgLoadText[iTalkNo,12] == null || strStgLoadText[iTalkNo,12] == string.Empty){
				// "None" or an empty value hides the skip image; any other value is kept in
				// strSkipNum.
				goSkip.SetActive(false);
			} else {
				strSkipNum = strStgLoadText[iTalkNo,12];
				goSkip.SetActive(true);
			}
			// The tap object calls setNextTalk with the following row, so row 12 binds "13".
			// Binding waits until the typer is no longer animating.
			MyLib.MyMethod.setBm( ref goTap , "setNextTalk" , MyLib.MyDT.EnumBtnTarget.SceneManager , new string[]{(iTalkNo+1).ToString()} , false );
			ttTypingText.fIntervalQ = ttTypingText.fNormalSpeedText;
			// 会話終わりの時
		} else if( strStgLoadText[iTalkNo,5] == "End" && ! ttTypingText.bAnimeStatus ){
			// スキップ画像出す処理
			goSkip.SetActive(false);
			// End rows pass their own number so setEndTalkOption can react to particular talks.
			MyLib.MyMethod.setBm( ref goTap , "setEndTalk" , MyLib.MyDT.EnumBtnTarget.SceneManager , new string[]{iTalkNo.ToString()} , false );
			ttTypingText.fIntervalQ = ttTypingText.fNormalSpeedText;
		}
		ttTypingText.textshow();
	}
	/// <summary>
	/// "1" and "2" pick the two tinted colours; any other value, including empty, gives white.
	/// </summary>
	protected void setTextColor( string sColorNo = "0" ){
		switch( sColorNo ){
		case "1" :
			uilFullLabel.color = new Color32( 193 , 218 , 255 , 255 );
			break;
		case "2" :
			uilFullLabel.color = new Color32( 252 , 192 , 226 , 255 );
			break;
		default :
			uilFullLabel.color = new Color32( 255 , 255 , 255 , 255 );
			break;
		}
	}
	/// <summary>
	/// Speaker "1" or "2" picks the window frame, and other values keep the last frame. Face
	/// numbers are padded to two digits: "7" becomes "charawindow_face07" in the after story or
	/// "chara_face07" on the main body.
	/// </summary>
	protected void setCharaIcon( string sCharaNum , string sCharaFace ){
		goFullBodyBase.SetActive( false );
		if ( sCharaNum == "1" ){
			uisFaceIconBase.spriteName = "charawindow01";
		} else if ( sCharaNum == "2" ){
			uisFaceIconBase.spriteName = "charawindow02";
		}
		// int.Parse throws if the face column isn't a whole number.
		iTmp = int.Parse(sCharaFace);
		sTmp = iTmp.ToString("00");
		if(!bNowAfterStory){
			uisFace.spriteName = "chara_face" + sTmp;
		} else {
			uisFaceIconFace.spriteName = "charawindow_face" + sTmp;
		}
		if(bNowAfterStory){
			goFaceIconBase.SetActive(true);
		} else {
			goFaceIconBase.SetActive(false);
		}
		// 話す人が変わったら顔枠を動かす処理
		if( strBeforeCharaNum != sCharaNum ){
			strBeforeCharaNum = sCharaNum;
			MyLib.MyMethod.setTweenTag( "CharaIconSet" );
		}
	}
	/// <summary>
	/// A tap while the text is still typing switches the typer to fast speed and stays on the same
	/// row; the next tap moves on.
	/// </summary>
	void setNextTalk( string[] strArrArg ){
		AudioManager.instance._Play("button");
		if( ttTypingText.bAnimeStatus ){
			ttTypingText.fIntervalQ = ttTypingText.fFastSpeedText;
			return;
		}
		int iTalkNo = int.Parse(strArrArg[0]);
		ctrlTalk( iTalkNo );
	}
	/// <summary>
	/// A tap during typing also sets bHighSpeed and returns; only a tap after typing has finished
	/// ends the talk.
	/// </summary>
	void setEndTalk( string[] strArrArg ){
		if( ttTypingText.bAnimeStatus ){
			ttTypingText.fIntervalQ = ttTypingText.fFastSpeedText;
			ttTypingText.bHighSpeed = true;
			return;
		}
		// Rebinds the body tap to the outfit's next talk before the talk UI closes.
		if(goBody){
			changeTalk();
		}
		AudioManager.instance._Play("cancel");
		if(!bNowAfterStory){
			goBtn.SetActive(true);
		}
		// This must run before the next ctrlTalk, which reads bAnimeStatus to decide whether to
		// start a new message.
		resetAllTalk();
		setInitTalk();
		goTyperText.SetActive(false);
		strBeforeCharaNum = null;
		// Frees assets that are no longer referenced, such as sprites from the finished talk.
		Resources.UnloadUnusedAssets();
		setEndTalkOption(strArrArg);
	}
	void setEndTalkOption(string[] strArrArg){
		// Row 63 ends the after story, so ending it starts the thanks card.
		switch(strArrArg[0].ToString()){
		case "63":	// 最後の会話
			this.StartCoroutine("sc_lastThanksCard");
			break;
		default :
			break;
		}
	}
	void setInitTalk(){
		goTalkCommon.SetActive( false );
		actMask(false,20000);
	}
	/// <summary>
	/// Returns every typer flag and buffer to idle so the next message starts fresh.
	/// </summary>
	void resetAllTalk(){
		ttTypingText.strMessageText = string.Empty;
		ttTypingText.strViewText = string.Empty;
		ttTypingText.iTextQLen = 0;
		ttTypingText.bAnimeStatus = false;
		ttTypingText.bAnimeStatusFirstLoad = false;
		ttTypingText.bHighSpeed = false;
		ttTypingText.bNormalSpeed = false;
		ttTypingText.bAnimeStart = false;
	}
	/// <summary>
	/// Face and arm numbers are padded to two digits, so face "3" and arm "12" give "chara_face03"
	/// and "chara_hand12".
	/// </summary>
	protected void setCharaFullBody( string sCharaNum , string sCharaFace , string sCharaArm ){
		goFaceIconBase.SetActive( false );
		iTmp = int.Parse(sCharaFace);
		sTmp = iTmp.ToString("00");
		uisFullBodyFace.spriteName = "chara_face" + sTmp;
		iTmp = int.Parse(sCharaArm);
		sTmp = iTmp.ToString("00");
		uisFullBodyArm.spriteName = "chara_hand" + sTmp;
		goFullBodyBase.SetActive(true);
		// 話す人が変わったら表情を動かす処理
		if( strBeforeCharaNum != sCharaNum ){
			strBeforeCharaNum = sCharaNum;
			MyLib.MyMethod.setTweenTag( "CharaSet" );
		}
	}
	#endregion
	#region body
	/// <summary>
	/// Each outfit owns five talk rows, numbered (iBodyNo - 1) * 5 + iChangeTalkNo, and
	/// iChangeTalkNo wraps from 5 back to 1. For example, outfit 3 at step 2 binds row "12" to the
	/// body tap, and outfit 9 at step 5 binds "45".
	/// </summary>
	void changeTalk(){
		iChangeTalkNo++;
		if(iChangeTalkNo > 5){
			iChangeTalkNo = 1;
		}
		switch (iBodyNo ){
		case 1 :
			switch(iChangeTalkNo){
			case 1:
				sTmp = "1";
				break;
			case 2:
				sTmp = "2";
				break;
			case 3:
				sTmp = "3";
				break;
			case 4:
				sTmp = "4";
				break;
			case 5:
				sTmp = "5";
				break;
			default:
				break;
			}
			break;
		case 2 :
			switch(iChangeTalkNo){
			case 1:
				sTmp = "6";
				break;
			case 2:
				sTmp = "7";
				break;
			case 3:
				sTmp = "8";
				break;
			case 4:
				sTmp = "9";
				break;
			case 5:
				sTmp = "10";
				break;
			default:
				break;
			}
			break;
		case 3 :
			switch(iChangeTalkNo){
			case 1:
				sTmp = "11";
				break;
			case 2:
				sTmp = "12";
				break;
			case 3:
				sTmp = "13";
				break;
			case 4:
				sTmp = "14";
				break;
			case 5:
				sTmp = "15";
				break;
			default:
				break;
			}
			break;
		case 4 :
			switch(iChangeTalkNo){
			case 1:
				sTmp = "16";
				break;
			case 2:
				sTmp = "17";
				break;
			case 3:
				sTmp = "18";
				break;
			case 4:
				sTmp = "19";
				break;
			case 5:
				sTmp = "20";
				break;
			default:
				break;
			}
			break;
		case 5 :
			switch(iChangeTalkNo){
			case 1:
				sTmp = "21";
				break;
			case 2:
				sTmp = "22";
				break;
			case 3:
				sTmp = "23";
				break;
			case 4:
				sTmp = "24";
				break;
			case 5:
				sTmp = "25";
				break;
			default:
				break;
			}
			break;
		case 6 :
			switch(iChangeTalkNo){
			case 1:
				sTmp = "26";
				break;
			case 2:
				sTmp = "27";
				break;
			case 3:
				sTmp = "28";
				break;
			case 4:
				sTmp = "29";
				break;
			case 5:
				sTmp = "30";
				break;
			default:
				break;
			}
			break;
		case 7 :
			switch(iChangeTalkNo){
			case 1:
				sTmp = "31";
				break;
			case 2:
				sTmp = "32";
				break;
			case 3:
				sTmp = "33";
				break;
			case 4:
				sTmp = "34";
				break;
			case 5:
				sTmp = "35";
				break;
			default:
				break;
			}
			break;
		case 8 :
			switch(iChangeTalkNo){
			case 1:
				sTmp = "36";
				break;
			case 2:
				sTmp = "37";
				break;
			case 3:
				sTmp = "38";
				break;
			case 4:
				sTmp = "39";
				break;
			case 5:
				sTmp = "40";
				break;
			default:
				break;
			}
			break;
		case 9 :
			switch(iChangeTalkNo){
			case 1:
				sTmp = "41";
				break;
			case 2:
				sTmp = "42";
				break;
			case 3:
				sTmp = "43";
				break;
			case 4:
				sTmp = "44";
				break;
			case 5:
				sTmp = "45";
				break;
			default:
				break;
			}
			break;
		}
		MyLib.MyMethod.setBm( ref goBody , "setNextTalk" , MyLib.MyDT.EnumBtnTarget.SceneManager , new string[]{sTmp} , false );
	}
	/// <summary>
	/// Advances to the next outfit, wrapping 9 to 1, and restarts its talks at step 1. An outfit
	/// whose condition fails calls this method again. The loop moves on until it reaches an allowed
	/// outfit or outfit 1 or 3, which have no condition.
	/// </summary>
	void changeCharaBody(){
		iBodyNo++;
		if(iBodyNo > 9){
			iBodyNo = 1;
		}
		iChangeTalkNo = 0;
		changeTalk();
		switch(iBodyNo){
			// 普段のゆいか
		case 1:
			changeBody(iBodyNo);
			break;
			// 14人目・・・体型変化
		case 2 :
			// Outfit 2 needs getPPAllCompCheck. The after-story button is shown with it and hidden
			// when it is skipped, and outfit 3 hides it again.
			if(PPManager.instance.getPPAllCompCheck()){
				changeBody(iBodyNo);
				goAfterStoryBtn.SetActive(true);
			} else {
				goAfterStoryBtn.SetActive(false);
				changeCharaBody();
			}
			break;
		// 意思表示のバタフライ短編1枚目の00、01、03		
		case 3 :
			changeBody(iBodyNo);
			goAfterStoryBtn.SetActive(false);
			break;
		case 4 :
			// Conditions for outfits 4 to 9. Outfit 4 needs iButterfryComp 2, 5 needs iQuizComp
			// nonzero and at most 2, and 6 needs iEndComp 2. Outfit 7 needs iQuizComp 2, 8 needs
			// iEndComp nonzero and at most 2, and 9 needs iButterfryComp nonzero and at most 2.
			if(PPManager.instance.iButterfryComp == 2){
				changeBody(iBodyNo);
			}else {
				changeCharaBody();
			}
			break;
		case 5:
			if(PPManager.instance.iQuizComp <= 2 && PPManager.instance.iQuizComp != 0){
				changeBody(iBodyNo);
			}else {
				changeCharaBody();
			}
			break;
		case 6:
			if(PPManager.instance.iEndComp == 2){
				changeBody(iBodyNo);
			}else {
				changeCharaBody();
			}
			break;
		case 7:
			if(PPManager.instance.iQuizComp == 2){
				changeBody(iBodyNo);
			}else {
				changeCharaBody();
			}
			break;
		case 8:
			if(PPManager.instance.iEndComp <= 2 && PPManager.instance.iEndComp != 0){
				changeBody(iBodyNo);
			}else {
				changeCharaBody();
			}
			break;
		case 9:
			if(PPManager.instance.iButterfryComp <= 2 && PPManager.instance.iButterfryComp != 0){
				changeBody(iBodyNo);
			}else {
				changeCharaBody();
			}
			break;
		default:
			break;
		}
	}
	void changeBody(int iBodyNo){
		AudioManager.instance._Play("button");
		// Outfit 1 uses atlas 0 and sprite "chara1".
		uisBody.atlas = uiaBodyAtlas[iBodyNo - 1];
		uisBody.spriteName = "chara" + iBodyNo.ToString("0");
		chageFace();
		chageName(iBodyNo);
	}
	void chageFace(){
		// Random.Range with ints excludes the upper bound, so faces run from 1 to 70; a roll of 5
		// gives "chara_face05".
		int iRand = UnityEngine.Random.Range(1,71);
		uisFace.spriteName = "chara_face" + iRand.ToString("00");
	}
	void chageName(int iBodyNowNo){
		uisImgName.spriteName = "name" + iBodyNowNo.ToString("0");
	}
	#endregion
	void goToTitle(){
		AudioManager.instance._Play("button");
		this.StartCoroutine("scGoToTitle");
	}
	/// <summary>
	/// Blocks input and shows the fade. After 3.5 seconds it records Title as AppManager's target
	/// and moves to the Load scene.
	/// </summary>
	IEnumerator scGoToTitle(){
		goAllNonActive.SetActive(true);
		goFade.SetActive(true);
		yield return new WaitForSeconds(3.5f);
		AppManager.instance.strLoadScene = "Title";
		AppManager.instance.setMoveScene("Load");
	}
}
#endregion
