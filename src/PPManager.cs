/*
 * Keeps the game's saved progress in PlayerPrefs and caches parts of it in public fields, which
 * other scripts read through the static instance. Awake keeps the first copy across scene loads
 * and creates the three flag strings at their fixed lengths when missing. It then loads the
 * cleared stage and the three completion summaries. Each flag string holds one character per
 * collectible; a summary counts its '1' characters against a fixed total, giving a 0/1/2 level and
 * a whole-number percentage. The cached fields change only when their getter or setComp3 runs
 * again, except iClearStgNum, which setPP also sets.
 */
using UnityEngine;

/// <summary>
/// Saved progress (PlayerPrefs). Scene-persistent singleton: the first instance survives scene
/// loads and any later copy destroys itself in Awake.
/// </summary>
public class PPManager : MonoBehaviour
{
	#region <<< property instanceGet Method >>> ////////////////////////////////////////////////////

	private static PPManager PPManagerInstance = null;

	public static PPManager instance {
		get {
			return PPManagerInstance;
		}
	}

	/// <summary>
	/// Unity3D Awake method call after Constructor at created Object.
	/// </summary>
	protected void Awake() {
		// Already Create instance Object
		if (PPManagerInstance)
		{
			// Destroy removes the whole GameObject of the later copy. Returning keeps that copy
			// from replacing the stored instance or rereading prefs.
			Destroy(gameObject);
			return;
		}
		// First Create instance Object
		DontDestroyOnLoad(gameObject);
		PPManagerInstance = this;

		// upDateStringPrefsは既存キーしか更新しないので、全桁"0"で作っておく
		setInitStringPrefs("Butterfry", BUTTERFRY_NUM);
		setInitStringPrefs("CompQuiz", QUIZ_NUM);
		setInitStringPrefs("StageCreared", STAGE_NUM);

		getPP("ClearStgNum");
		// getPPCompCloths is not called here, so iClothsPerGet stays 0 until a caller runs it
		// after the summaries are loaded.
		setComp3();
	}
	#endregion

	// 各コンプ対象の総数
	private const int BUTTERFRY_NUM = 14;	// バタフライ（Butterfry 1文字＝1匹）
	private const int QUIZ_NUM = 19;		// クイズ（CompQuiz 1文字＝1問）
	private const int STAGE_NUM = 7;		// StageCreared 1文字＝1話
	private const int END_NUM = 5;			// BadEnd1〜3、NormalEnd、TrueEnd
	private const int CLOTHS_NUM = 9;		// 衣装

	// クリア済みステージ番号（0〜8）
	public int iClearStgNum;
	// NormalEndクリア 1:バタフライ出現
	public int iClearNormalEndFlg;
	// TrueEnd以外のエンディングをすべてクリア（stg8 3つ目の答え）
	public bool bExceptClearTrueEnd;
	// コンプ状態 0:なし 1:一部 2:全部
	public int iEndComp;
	public int iQuizComp;
	public int iButterfryComp;
	// 取得率（%）
	public int iEndPerGet;
	public int iQuestionPerGet;
	public int iButterfryPerGet;
	public int iClothsPerGet;
	// バタフライ取得状況 [i]=='1'で(i+1)匹目取得済み
	public string cGetButterfry;
	// 最後に出したクイズ番号（1〜19）
	public int iNowQuizNo;
	public int iFirstTrueEndFlg;
	public int iReviewFlg;

	#region <<< メソッド >>> ////////////////////////////////////////////////////////////

	//========================== int保存 ==========================
	public void setPP(string strKey, int iValue) {
		PlayerPrefs.SetInt(strKey, iValue);
		PlayerPrefs.Save();
		// クリアステージだけは保存と同時に変数へ反映（タイトルのデバッグ機能がすぐ読む）。
		// 他の値は getPP で読み直すまで変数はそのまま（StaffRollの初回TrueEnd判定が使う）
		if (strKey == "ClearStgNum") {
			iClearStgNum = iValue;
		}
	}
	public void getPP(string strKey) {
		// A key not listed here is ignored, and a key never saved reads as 0, PlayerPrefs.GetInt's
		// default.
		switch (strKey) {
		case "ClearStgNum":
			iClearStgNum = PlayerPrefs.GetInt(strKey);
			break;
		case "NowQuizNo":
			iNowQuizNo = PlayerPrefs.GetInt(strKey);
			break;
		case "FirstTrueEnd":
			iFirstTrueEndFlg = PlayerPrefs.GetInt(strKey);
			break;
		case "iReviewFlg":
			iReviewFlg = PlayerPrefs.GetInt(strKey);
			break;
		}
	}

	//========================== 課金 ==========================
	public string getPPPurchase(string strKey) {
		return PlayerPrefs.GetString(strKey);
	}
	public void setPPPurchase(string strKey) {
		// Only "1" is ever stored, so callers of getPPPurchase compare against that value.
		PlayerPrefs.SetString(strKey, "1");
		PlayerPrefs.Save();
	}

	//========================== コンプ状況 ==========================
	// 無限遷移バグ取り・制限解除ワード使用項目チェック：3つのコンプ状態を読み直す
	public void setComp3() {
		getEndStatus();
		getPPCharButterfry();
		getPPcountCompQuiz();
	}
	// エンディング
	public void getEndStatus() {
		int iBadEnd1 = PlayerPrefs.GetInt("ClearBadEnd1");
		int iBadEnd2 = PlayerPrefs.GetInt("ClearBadEnd2");
		int iBadEnd3 = PlayerPrefs.GetInt("ClearBadEnd3");
		int iTrueEnd = PlayerPrefs.GetInt("ClearTrueEnd");
		iClearNormalEndFlg = PlayerPrefs.GetInt("ClearNormalEnd");

		bExceptClearTrueEnd = (iBadEnd1 == 1 && iBadEnd2 == 1 && iBadEnd3 == 1 && iClearNormalEndFlg == 1);

		int iCount = 0;
		if (iBadEnd1 == 1) iCount++;
		if (iBadEnd2 == 1) iCount++;
		if (iBadEnd3 == 1) iCount++;
		if (iClearNormalEndFlg == 1) iCount++;
		if (iTrueEnd == 1) iCount++;
		// Trace: three endings cleared gives level 1 and 3*100/5 = 60 percent.
		iEndComp = getCompLevel(iCount, END_NUM);
		iEndPerGet = iCount * 100 / END_NUM;
	}
	// バタフライ
	public void getPPCharButterfry() {
		cGetButterfry = PlayerPrefs.GetString("Butterfry");
		// Any character other than '1' counts as not got, and the string's length is not checked
		// against the total.
		int iCount = countChar(cGetButterfry);
		iButterfryComp = getCompLevel(iCount, BUTTERFRY_NUM);
		// Integer division truncates: 5 of 14 butterflies gives 500/14 = 35.
		iButterfryPerGet = iCount * 100 / BUTTERFRY_NUM;
	}
	// クイズ
	public void getPPcountCompQuiz() {
		int iCount = countChar(PlayerPrefs.GetString("CompQuiz"));
		iQuizComp = getCompLevel(iCount, QUIZ_NUM);
		iQuestionPerGet = iCount * 100 / QUIZ_NUM;
	}
	// 衣装（ChangeClothesManager.changeCharaBodyの解放条件と同じ）
	public void getPPCompCloths() {
		// Reads the cached levels, so the result is only current after setComp3. Trace: answering
		// only some quizzes gives 3 of 9, or 33 percent; completing all three sets gives 9, or 100
		// percent.
		int iCount = 2;	// 1と3は常に解放
		if (getPPAllCompCheck()) iCount++;		// 2
		if (iButterfryComp == 2) iCount++;		// 4
		if (iQuizComp != 0) iCount++;			// 5
		if (iEndComp == 2) iCount++;			// 6
		if (iQuizComp == 2) iCount++;			// 7
		if (iEndComp != 0) iCount++;			// 8
		if (iButterfryComp != 0) iCount++;		// 9
		iClothsPerGet = iCount * 100 / CLOTHS_NUM;
	}
	// 全部コンプ
	public bool getPPAllCompCheck() {
		return iEndComp == 2 && iQuizComp == 2 && iButterfryComp == 2;
	}

	//========================== 内部 ==========================
	private void setInitStringPrefs(string strKey, int iLength) {
		// HasKey keeps an existing string and its progress; only a missing key is created.
		if (!PlayerPrefs.HasKey(strKey)) {
			PlayerPrefs.SetString(strKey, new string('0', iLength));
			PlayerPrefs.Save();
		}
	}
	// '1'の数
	private int countChar(string strFlg) {
		int iCount = 0;
		foreach (char c in strFlg) {
			if (c == '1') iCount++;
		}
		return iCount;
	}
	// 0:なし 1:一部 2:全部
	private int getCompLevel(int iCount, int iMax) {
		if (iCount == 0) {
			return 0;
		}
		// A count at or above iMax gives 2.
		if (iCount < iMax) {
			return 1;
		}
		return 2;
	}

	#endregion ///////////////////////////////////////////////////////////////////////////
}
