/*
 * Drives a position tween for a drifting fog layer and randomises its path on each cycle. Awake
 * records the tween's configured end points. Start runs a first pass from a random x. Each time
 * the tween finishes, TweenPosSetEvent picks a new height and replays from the recorded points. On
 * every pass a coin flip may mirror the x values, and the duration is rolled again.
 */
using UnityEngine;

public class FogMng : MonoBehaviour {
    private float FromPositionX;
    private float FromPositionY;
    private float ToPositionX;
    private float ToPositionY;
    private bool RivaseFlg;
    public TweenPosition Twp;

	// Use this for initialization
    private void Awake()
    {
        // These are captured before any pass edits Twp, so mirroring works from the configured x
        // values and never from an already mirrored one.
        FromPositionX = Twp.from.x;
        FromPositionY = Twp.from.y;
        ToPositionX = Twp.to.x;
        ToPositionY = Twp.to.y;
    }

    private void Start () {
        FastPostion();
	}

    /// <summary>
    /// 初回起動　移動推奨
    /// </summary>
    private void FastPostion()
    {
        float tweenFast = UnityEngine.Random.Range(-400,380);
        // Integer Range excludes its maximum, so 1 to 6 gives three even results out of six: an
        // even chance of mirroring.
        if (UnityEngine.Random.Range(1,7) % 2 ==0)
        {
            RivaseFlg = true;
        }else{
            RivaseFlg = false;
        }

        if (RivaseFlg == false)
        {
            Twp.from.x = tweenFast;
            Twp.from.y = FromPositionY;
            Twp.to.x = ToPositionX;
            Twp.to.y = ToPositionY;
        }
        else
        {
            Twp.from.x = -1f * tweenFast;
            Twp.from.y = FromPositionY;
            Twp.to.x = -1f * ToPositionX;
            Twp.to.y = ToPositionY;
        }
        creatNewSpeed();
        Twp.PlayForward();
    
    }

    /// <summary>
    /// 次のランダム生成
    /// </summary>
    private void creatNewtweenPosition()
    {
        if (UnityEngine.Random.Range(1, 7) % 2 == 0)
        {
            RivaseFlg = true;
        }
        else
        {
            RivaseFlg = false;
        }

        if (RivaseFlg == false)
        {
            Twp.from.x = FromPositionX;
            Twp.from.y = FromPositionY;
            Twp.to.x = ToPositionX;
            Twp.to.y = ToPositionY;
        }
        else
        {
            Twp.from.x = -1f * FromPositionX;
            Twp.from.y = FromPositionY;
            Twp.to.x = -1f * ToPositionX;
            Twp.to.y = ToPositionY;
        }     
        creatNewSpeed();
        Twp.ResetToBeginning();
        Twp.PlayForward();
    }

    private void creatNewSpeed()
    {
        // The integer overload gives a whole-second duration from 15 to 19.
        float tweenSpeed = UnityEngine.Random.Range(15, 20);
        Twp.duration = tweenSpeed;
    }

    /// <summary>
    /// onFinishedTweenイベント
    /// </summary>
    public void TweenPosSetEvent()
    {
        // From and to share one y, so the next pass moves horizontally at a height from -200 to
        // 199.
        FromPositionY = UnityEngine.Random.Range(-200,200);
        ToPositionY = FromPositionY;
        creatNewtweenPosition();
    }
}
