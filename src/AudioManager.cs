/*
 * Manages a fixed pool of 38 sound slots on one GameObject that persists across scenes. Each
 * SoundClass slot holds a name, a type, an AudioSource added to this object, and a flag that keeps
 * it out of unforced bulk stop and destroy. A caller registers a sound with _SetData, which loads
 * "Audio/<name>" from Resources, and then plays, fades, stops or destroys it by that name, so
 * names act as unique keys. The public underscore methods forward to private workers. A single
 * coroutine field and its slot index track the one running volume fade: starting a new fade stops
 * the old one, and stopping or destroying that slot stops the fade too.
 */
using System.Collections;
using System.IO;
using UnityEngine;
using MyLib;

/// <summary>
/// NoType is the value of a free slot. Passed to _Stop or _Destroy, it means no type filter and
/// selects the all-sounds branch.
/// </summary>
public enum enumSoundType {
    NoType,
    BGM,
    SE,
}

public class AudioManager : MonoBehaviour {
    // Create instance Object.
    private static AudioManager AudioManagerInstance = null;
    public static AudioManager instance {
        get {
            return AudioManagerInstance;
        }
    }
    /// <summary>
    /// Pool capacity. Once every slot holds an AudioSource, _SetData registers nothing and gives no
    /// signal.
    /// </summary>
    private const int MAX_SOUND = 38;

    //サウンドに必要な情報をまとめているクラスの、配列
    private SoundClass[] C_SoundClass = new SoundClass[MAX_SOUND];

    /// <summary>
    /// Only one fade runs at a time across the whole pool.
    /// </summary>
    private IEnumerator IE_Coroutine;
    /// <summary>
    /// MAX_SOUND is one past the last valid index and serves as "no fade running". Code checks
    /// MAX_SOUND &gt; index before using it to index the array.
    /// </summary>
    private int st_IECoroutineControlINDEX = MAX_SOUND;

    /// <summary>
    /// Unity3D Awake method call after Constructor at created Object.
    /// </summary>
    protected void Awake() {
        // Already Create instance Object
        if (AudioManagerInstance) {
            // A duplicate manager is removed before its slots are created, so only the stored
            // instance ever holds sounds.
            Destroy(gameObject);
            return;
        }
        // First Create instance Object
        DontDestroyOnLoad(gameObject);
        AudioManagerInstance = this;

        // Create Class members
        for (int sc = 0; sc < MAX_SOUND; sc++) {
            // Every slot is created up front, so the search loops can read slot fields without
            // null checks on the SoundClass itself.
            C_SoundClass[sc] = new SoundClass();
        }
    }

    void OnApplicationQuit() {
        // The forced destroy also releases slots registered with BatchControl true.
        _Destroy(true);

        for (int sci = 0; sci < MAX_SOUND; sci++) {
            C_SoundClass[sci] = null;
        }
    }

    //-----------------以下外部に公開する関数---------------------

    public void _ALLSoundStop() {
        // Forced stop-all: every playing sound stops, including those excluded from batch control.
        _Stop(true);
    }

    public void _ALLSoundDestroy() {
        _Destroy(true);
    }

    //「読み込み」変数や、「ループ」変数のセット

    /// <summary>
    /// サウンドの登録処理
    /// </summary>
    /// <param name="SoundName">サウンドの名前.</param>
    /// <param name="enumSelectSoundType">サウンドの種類</param>
    //BatchControl : -*分からない場合はfalse*
    //一括で行う処理を拒否するためのbool *trueにしたくない場合*
    //stopやdestroyの、typeを指定しない全体処理を拒否するためのもの
    //注記:BGMはゲーム中の499には使用していない。SEを使用している。
    //例 : AudioRiver食器洗い水の音と、酔った声
    //例 : 走行音とストーリーBGMを止めたくない場合。
    //「ON選択で全部止まらなくなります」
    //ONにしなくても、止めたいBGMを選択的に止めることが可能になる、機能。
    //
    //AuVolume : デフォルトで、音量 1（max）
    //LoopFlg : デフォルトでループ true
    public void _SetData(
        string SoundName,
        enumSoundType enumSelectSoundType = enumSoundType.NoType,
        bool BatchControl = false,
        float AuVolume = 1.0f,
        bool LoopFlg = true) {
        SetSoundData(SoundName, enumSelectSoundType, BatchControl, AuVolume, LoopFlg);
    }

    //ループの設定変更
    public void _ChgLoopFlg(string SoundName, bool bLoopFlg) {
        ChgSELoopFlg(SoundName, bLoopFlg);
    }

    //まとめて操作系関数

    //設定したサウンドを再生出来る関数
    //再生したいサウンド名を入れましょう
    public void _Play(string SoundName) {
        PlaySound(SoundName);
    }
    public void _PlayVolume(string SoundName, float fMinVol, float fMaxVol, float fTime, bool bPause = false) {
        PlaySoundVolume(SoundName, fMinVol, fMaxVol, fTime, bPause);  
    }

    //設定したサウンドをストップ出来る関数
    //ストップしたいサウンド名を入れましょう
    public void _Stop(params string[] SoundName) {
        StopSound(SoundName);
    }
    public void _Stop(enumSoundType enumSelectSoundType, bool ForcedProcessFlg = false) {
        // An empty name list makes StopSound take its type branch.
        string[] SetSoundName = new string[0];

        StopSound(SetSoundName, enumSelectSoundType, ForcedProcessFlg);
    }
    public void _Stop( bool ForcedProcessFlg = false) {
        string[] SetSoundName = new string[0];

        // An empty name list with NoType selects the stop-all branch, where ForcedProcessFlg
        // decides whether excluded slots are also stopped.
        StopSound(SetSoundName, enumSoundType.NoType, ForcedProcessFlg);
    }
    public void _StopEffect(string SoundName, float StopTime) {
        StopSoundEffect(SoundName, StopTime);
    }

    //設定したサウンドデータを破棄する関数
    public void _Destroy(params string[] SoundName) {
        DestroySound(SoundName);
    }
    public void _Destroy(enumSoundType enumSelectSoundType, bool ForcedProcessFlg = false) {
        // An empty name list makes DestroySound filter by type instead of by name.
        string[] SetSoundName = new string[0];

        DestroySound(SetSoundName, enumSelectSoundType, ForcedProcessFlg);
    }
    public void _Destroy(bool ForcedProcessFlg = false) {
        string[] SetSoundName = new string[0];

        DestroySound(SetSoundName, enumSoundType.NoType, ForcedProcessFlg);
    }

    //設定したサウンドのループ時間を取得関数
    public float _ReturnSoundLength(string SoundName) {
        return ReturnSoundLength(SoundName);
    }

    //設定したサウンドの音量の取得関数
    public float _ReturnSoundVolume(string SoundName) {
        return ReturnSoundVolume(SoundName);
    }

    //-----------------サウンドを扱う関数---------------------
    //通常動作処理

    // AudioClipの取得
    private AudioClip AudioClipLoadRetrun(string SoundName) {
        // Resources.Load returns null when no clip exists at "Audio/<name>". The slot is still
        // filled, but play, fade and lookup calls skip it because they test the clip.
        string Main_Path = "Audio";
        // Get Path Info.
        return UnityEngine.Resources.Load(Main_Path + "/" + SoundName) as AudioClip;
    }

    private void SetSoundData(string SoundName, enumSoundType enumSelectSoundType, bool BatchControl, float AuVolume, bool LoopFlg) {
        // Check Before load SOUND
        for (int j = 0; j < MAX_SOUND; j++) {
            // A name that is already registered returns at once and keeps its first type, volume,
            // loop and batch settings. A destroyed slot's name is reset to null, so the name can
            // be registered again.
            if (SoundName == C_SoundClass[j].SoundName) {
                return;
            }
        }
        for (int i = 0; i < MAX_SOUND; i++) {
            // A null AudioSource marks a free slot, and the first free slot is taken.
            if (null == C_SoundClass[i].ASource) {
                C_SoundClass[i].SoundName = SoundName;
                // The caller's BatchControl is stored as NotBatchControl. True keeps the sound out
                // of unforced stop-all and destroy-all.
                C_SoundClass[i].NotBatchControl = BatchControl;
                C_SoundClass[i].enSoundType = enumSelectSoundType;
                // Each slot gets its own AudioSource component on this GameObject, so up to 38
                // sounds can play at once.
                C_SoundClass[i].ASource = gameObject.AddComponent<AudioSource>();
                C_SoundClass[i].ASource.Stop();
                C_SoundClass[i].ASource.clip = AudioClipLoadRetrun(SoundName);
                C_SoundClass[i].ASource.volume = AuVolume;
                C_SoundClass[i].ASource.loop = LoopFlg;
                break;
            }
        }
    }

    private void ChgSELoopFlg(string SoundName, bool bLoopFlg) {
        Debug.Log("ChgSELoopFlg => " + SoundName);
        for (int i = 0; i < MAX_SOUND; i++) {
            if (SoundName == C_SoundClass[i].SoundName) {
                break;
            }
        }
    }

    //サウンドの再生
    private void PlaySound(string SoundName) {
        // Check for SOUND
        for (int i = 0; i < MAX_SOUND; i++) {
            // A free slot has no name, so the name test skips it before its ASource is read.
            if (SoundName == C_SoundClass[i].SoundName && null != C_SoundClass[i].ASource.clip) {
                // Stopping first restarts a sound that is already playing from its beginning. Only
                // the first slot with a matching name is played.
                C_SoundClass[i].ASource.Stop();
                C_SoundClass[i].ASource.Play ();
                return;
            }
        }
    }

    // SE音量を通常時と最大と時間、を指定出来る関数指定した特定音量から始める機能付き
    public void PlaySoundVolume(string SoundName, float fMinVol, float fMaxVol, float fTime, bool bPause) {
        // Check for SOUND
        for (int i = 0; i < MAX_SOUND; i++) {
            if (SoundName == C_SoundClass[i].SoundName && null != C_SoundClass[i].ASource.clip) {
                // The previous fade is cut off where it is, and its slot keeps whatever volume it
                // had reached.
                StopIE_Coroutine();
                IE_Coroutine = IE_PlaySoundVolume(i, fMinVol, fMaxVol, fTime, bPause);
                // Recording the slot lets StopSound and DestroySound stop this fade when they act
                // on the same slot.
                st_IECoroutineControlINDEX = i;
                StartCoroutine(IE_Coroutine);
                break;
            }
        }
    }
    /// <summary>
    /// Volume rises linearly from fMinVol to fMaxVol over fTime seconds. With min 0.2, max 1 and
    /// time 2, at 0.5 s the volume is 0.2 + 0.5*0.8/2 = 0.4, and from 2 s on it is 1.
    /// </summary>
    private IEnumerator IE_PlaySoundVolume(int Index, float fMinVol, float fMaxVol, float fTime, bool bPause) {

        // 音源再生
        C_SoundClass[Index].ASource.Stop();
        if (false == bPause) {
            C_SoundClass[Index].ASource.volume = fMinVol;
        }
        C_SoundClass[Index].ASource.Play();

        // 音量最大値に来るまで、何秒かけて増やすか　fTimer
        float fTimer = 0;
        // If fTime is zero or less, the first pass already meets fTimer >= fTime and sets fMaxVol,
        // so the division is never reached.
        float fDiffVol = fMaxVol - fMinVol;
        while (true) {
            fTimer += Time.deltaTime;

            // 指定秒経過したら
            if (fTimer >= fTime) {
                C_SoundClass[Index].ASource.volume = fMaxVol;
                // After this final frame the coroutine ends, but IE_Coroutine and the slot index
                // stay set until the next StopIE_Coroutine.
                yield return 0;
                break;
            } else {
                C_SoundClass[Index].ASource.volume = fMinVol + (fTimer * fDiffVol)/ fTime;
            }
            yield return 0;
        } // While
    }

    // SE音量を通常時と最大と時間、を指定出来る関数指定した特定音量から始める機能付き
    //ココ　音量を下げていくタイプ
    public void PlaySoundVolumeReduce(string SoundName, float fMinVol, float fMaxVol, float fTime, bool bPause) {
        // Check for SOUND
        for (int i = 0; i < MAX_SOUND; i++) {
            if (SoundName == C_SoundClass[i].SoundName && null != C_SoundClass[i].ASource.clip) {
                StopIE_Coroutine();
                IE_Coroutine = IE_PlaySoundVolumeReduce(i, fMinVol, fMaxVol, fTime, bPause);
                st_IECoroutineControlINDEX = i;
                StartCoroutine(IE_Coroutine);
                break;
            }
        }
    }

    // SE音量を音量変更を止めて、最大音量指定
    public void PlaySoundNowVolumeReduce(string SoundName, float fVolume) {        
        // Check for SOUND
        for (int i = 0; i < MAX_SOUND; i++) {
            if (SoundName == C_SoundClass[i].SoundName && null != C_SoundClass[i].ASource.clip) {
                // Sets the volume directly without stopping a running fade, so a fade on this slot
                // overwrites the value on its next frame.
                C_SoundClass[i].ASource.volume = fVolume;
                break;
            }
        }
    }

    //ココ　音量を下げていくタイプ
    private IEnumerator IE_PlaySoundVolumeReduce(int Index, float fMinVol, float fMaxVol, float fTime, bool bPause) {

        // 音源再生
        C_SoundClass[Index].ASource.Stop();
        if (false == bPause) {
            C_SoundClass[Index].ASource.volume = fMaxVol;
        }
        C_SoundClass[Index].ASource.Play();

        // 音量最大値に来るまで、何秒かけて増やすか　fTimer
        float fTimer = 0;
        float fDiffVol = fMaxVol - fMinVol;
        while (true) {
            fTimer += Time.deltaTime;

            // 指定秒経過したら
            if (fTimer >= fTime) {
                C_SoundClass[Index].ASource.volume = fMinVol;
                yield return 0;
                break;
            } else {
                // Mirror of the rising ramp. With max 1, min 0 and time 4, at 1 s the volume is 1
                // - 1*1/4 = 0.75, and at 4 s it ends at 0.
                C_SoundClass[Index].ASource.volume = fMaxVol - (fTimer * fDiffVol) / fTime;
            }
            yield return 0;
        } // While
    }

    //設定したサウンドのループ時間を取得
    private float ReturnSoundLength(string SoundName) {
        // An empty name, an unknown name and a slot without a clip all return 0. The name must not
        // be null, because Length is read first.
        if (0 != SoundName.Length) {
            for (int i = 0; i < MAX_SOUND; i++) {
                if (null != C_SoundClass[i].ASource && null != C_SoundClass[i].ASource.clip) {
                    if (SoundName == C_SoundClass[i].SoundName) {
                        // Clip length in seconds, whether or not the sound loops.
                        return C_SoundClass[i].ASource.clip.length;
                    }
                }
            }
        }
        return 0;
    }

    //設定したサウンドの音量を取得
    private float ReturnSoundVolume(string SoundName) {
        if (0 != SoundName.Length) {
            for (int i = 0; i < MAX_SOUND; i++) {
                if (null != C_SoundClass[i].ASource && null != C_SoundClass[i].ASource.clip) {
                    if (SoundName == C_SoundClass[i].SoundName) {
                        return C_SoundClass[i].ASource.volume;
                    }
                }
            }
        }
        return 0;
    }

    //サウンドのストップ
    //「設定したサウンド」「種類」「強制か」三種類以上は無し
    //「設定したものを止める場合、何も入れないと全部止める」
    //引数説明
    //(*1) SoundName : 指定不要
    //指定したいサウンド名を登録する
    //名前は複数可
    //
    //(*2) enumSelectSoundType
    //SE BGM
    //同時停止処理用の機能 Static記載
    //（*) ForcedProcessFlg
    //全体に行う その他処理で動いている物止めストップ許可フラグ
    private void StopSound(string[] SoundName, enumSoundType enumSelectSoundType = enumSoundType.NoType, bool ForcedProcessFlg = false) {

        // レングスにデータが入っているか
        if (0 != SoundName.Length) {
            // Every slot is checked for each given name. Names are unique from SetSoundData, so
            // each name stops at most one slot.
            for (int i = 0; i < SoundName.Length; i++) {
                for (int j = 0; j < MAX_SOUND; j++) {
                    if (null != C_SoundClass[j].ASource && null != C_SoundClass[j].ASource.clip && SoundName[i] == C_SoundClass[j].SoundName) {
                        // The fade on this slot is stopped first, so it cannot keep changing the
                        // volume of the stopped source.
                        if (j == st_IECoroutineControlINDEX) StopIE_Coroutine();
                        C_SoundClass[j].ASource.Stop();
                    } else {
                        //クリップを現在置いてないから止める処理をかけないだけで。
                    }
                }
            }
        } else {
            // The type branch stops every playing slot of that type and ignores both
            // NotBatchControl and ForcedProcessFlg.
            if (enumSoundType.NoType != enumSelectSoundType) {
                // そのサウンド名のタイプ確認
                if (MAX_SOUND > st_IECoroutineControlINDEX && enumSelectSoundType == C_SoundClass[st_IECoroutineControlINDEX].enSoundType) {
                    StopIE_Coroutine();
                }

                // SEを全て止める場合
                for (int i = 0; i < MAX_SOUND; i++) {
                    if (null != C_SoundClass[i].ASource && enumSelectSoundType == C_SoundClass[i].enSoundType) {
                        if (C_SoundClass[i].ASource.isPlaying) {
                            C_SoundClass[i].ASource.Stop();
                        }
                    }
                }
            } else {
                // Stop-all always cancels the running fade, even when its slot is excluded from
                // batch control and keeps playing.
                StopIE_Coroutine();

                // サウンドをまとめて止める場合
                for (int i = 0; i < MAX_SOUND; i++) {
                    if (null != C_SoundClass[i].ASource) {
                        // StopSoundメソッドは、問答無用で、処理、停止できる。
                        if (C_SoundClass[i].ASource.isPlaying) {
                            // Without force, only slots registered with BatchControl false are
                            // stopped.
                            if (ForcedProcessFlg || false == C_SoundClass[i].NotBatchControl) {
                                C_SoundClass[i].ASource.Stop();
                            }
                        }
                    }
                }
            }
        }
    }

    //サウンドを、時間をかけて消すよ。
    private void StopSoundEffect(string SoundName, float StopTime) {
        //数値確認
        for (int j = 0; j < MAX_SOUND; j++) {
            if (null != C_SoundClass[j].ASource && null != C_SoundClass[j].ASource.clip && SoundName == C_SoundClass[j].SoundName) {
                // Only a sound that is playing starts a fade-out. A silent one is left as it is,
                // and any running fade continues.
                if (C_SoundClass[j].ASource.isPlaying) {
                    StopIE_Coroutine();
                    IE_Coroutine = IE_StopSoundEffect(j, StopTime);
                    st_IECoroutineControlINDEX = j;
                    StartCoroutine(IE_Coroutine);
                    break;
                }
            }
        }   // Set 確認完了
    }
    public void _StopIE_Coroutine() {
        StopIE_Coroutine();
    }
    private void StopIE_Coroutine() {
        if (null != IE_Coroutine) {
            StopCoroutine(IE_Coroutine);

            IE_Coroutine = null;
            // Restores the no-fade sentinel so the type checks in StopSound and DestroySound skip
            // indexing.
            st_IECoroutineControlINDEX = MAX_SOUND;
        }
    }

    /// <summary>
    /// Volume falls linearly from its current value to 0 over StopTime seconds. Starting at 0.8
    /// with StopTime 2, after 0.5 s the remaining 1.5 s gives 1.5*0.8/2 = 0.6.
    /// </summary>
    private IEnumerator IE_StopSoundEffect(int Index, float StopTime) {
        float fStopTime = StopTime;
        float fVol = C_SoundClass[Index].ASource.volume;

        while (true) {
            fStopTime -= Time.deltaTime;
            //ちょっと短いけど、時間終了。
            if (fStopTime <= 0) {
                // A StopTime of zero or less reaches this branch on the first pass, so the volume
                // drops straight to 0 without dividing.
                fStopTime = 0;
                C_SoundClass[Index].ASource.volume = fStopTime;
                yield return 0;
                break;
            } else {
                C_SoundClass[Index].ASource.volume = fStopTime * fVol/ StopTime;
            }
            yield return 0;
        }

        // The source is stopped and its original volume restored, so a later _Play starts at full
        // level. If StopIE_Coroutine cuts the fade short, this step does not run and the lowered
        // volume stays.
        C_SoundClass[Index].ASource.Stop();
        //音量を戻して置く、
        C_SoundClass[Index].ASource.volume = fVol;
    }

    //サウンドの破棄
    //「設定したサウンド」「種類」「強制か」三種類以上は無し
    //「設定したものを破棄する場合、何も入れないと全部止める」
    //引数説明
    //(*1) SoundName : 指定不要
    //指定したいサウンド名を登録する
    //名前は複数可
    //
    //(*2) enumSelectSoundType
    //SE BGM
    //同時停止処理用の機能 Static記載
    //（*) ForcedProcessFlg
    //全体に行う その他処理で動いている物止めストップ許可フラグ
    private void DestroySound(string[] SoundName, enumSoundType enumSelectSoundType = enumSoundType.NoType, bool ForcedProcessFlg = false) {

        // レングスにデータが入っているか
        if (0 != SoundName.Length) {
            for (int i = 0; i < SoundName.Length; i++) {
                for (int j = 0; j < MAX_SOUND; j++) {
                    if (null != C_SoundClass[j].ASource && null != C_SoundClass[j].ASource.clip && SoundName[i] == C_SoundClass[j].SoundName) {
                        // Stops the fade on this slot before the slot's AudioSource is released.
                        if (j == st_IECoroutineControlINDEX) StopIE_Coroutine();
                        RefreshAudioSource(j);
                    } else {
                        //クリップを現在置いてないから、破棄処理をかけないだけで。
                    }
                }
            }
        } else {
            if (enumSoundType.NoType != enumSelectSoundType) {
                // そのサウンド名のタイプ確認
                if (MAX_SOUND > st_IECoroutineControlINDEX && enumSelectSoundType == C_SoundClass[st_IECoroutineControlINDEX].enSoundType) {
                    StopIE_Coroutine();
                }

                // タイプのみの場合 BGM or SE
                if (0 < C_SoundClass.Length) {
                    for (int i = 0; i < MAX_SOUND; i++) {
                        // By type, only slots that hold a clip are released. A slot of that type
                        // whose clip failed to load stays registered.
                        if (null != C_SoundClass[i].ASource && null != C_SoundClass[i].ASource.clip && enumSelectSoundType == C_SoundClass[i].enSoundType) {

                            RefreshAudioSource(i);
                        }
                    }
                }
            } else {
                StopIE_Coroutine();

                // サウンドをまとめて破棄する場合
                for (int i = 0; i < MAX_SOUND; i++) {
                    if (null != C_SoundClass[i].ASource) {
                        // As with stopping, excluded slots are released only when forced.
                        if (ForcedProcessFlg || false == C_SoundClass[i].NotBatchControl) {
                            RefreshAudioSource(i);
                        }
                    }
                }
            }
        }

        //デストロイを隙間を狙ってさせてる。
        Resources.UnloadUnusedAssets();
    }

    //　データを全部初期化する処理
    //ここから破棄する処理にはいるアレ
    //サウンドのリソース情報を全削除？初期化する
    private void RefreshAudioSource(int Index) {
        // Clearing the name and setting ASource to null makes the slot free for SetSoundData and
        // lets its name be registered again.
        if (Index < C_SoundClass.Length) {
            C_SoundClass[Index].ASource.Stop();
            C_SoundClass[Index].SoundName = null;
            C_SoundClass[Index].enSoundType = enumSoundType.NoType;
            Destroy(C_SoundClass[Index].ASource);
            C_SoundClass[Index].ASource.clip = null;
            Destroy(C_SoundClass[Index].ASource);
            C_SoundClass[Index].ASource = null;
        }
    }

    // 仮にサウンドデータを保存しておくクラス
    private class SoundClass {
        public enumSoundType enSoundType;
        public string SoundName;
        public AudioSource ASource;
        /// <summary>
        /// True keeps the sound out of stop-all and destroy-all unless ForcedProcessFlg is set.
        /// Stopping by name or by type still reaches it.
        /// </summary>
        public bool NotBatchControl;

        public SoundClass() {
            enSoundType = enumSoundType.NoType;
            SoundName = null;
            ASource = null;
            NotBatchControl = false;
        }
    }
}
