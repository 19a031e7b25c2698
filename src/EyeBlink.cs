/*
 * Replays this object's sprite animation from its start and then schedules the next replay, giving
 * a blink that repeats at random intervals.
 */
using UnityEngine;

/// <summary>
/// the EyeBlink script
/// </summary>

public class EyeBlink : MonoBehaviour {

    #region instance

    private UISpriteAnimation  uisaObj;                                                 // アニメーション専用のスクリプト


    #endregion


    #region unity core method

    private void Awake()
    {
        uisaObj = gameObject.GetComponent<UISpriteAnimation>();
    }

    private void Start()
    {
        blinkEye();
    }
    #endregion


    #region method

    /// <summary>
    /// Eye Blink
    /// </summary>
    public void blinkEye()
    {
        uisaObj.enabled = true;
        uisaObj.ResetToBeginning();
        uisaObj.Play();

        // The float overload of Range includes both ends, so the next blink comes 1 to 5 seconds
        // later.
        float fWaitTime = UnityEngine.Random.Range(1f,5f);
        Invoke("blinkEye" , fWaitTime);
    }

    #endregion

}
