// Stand-in for the NGUI user-interface library: widgets hold their values (nothing is drawn), and
// tweens really run over simulated time and call onFinished at the end.
using System.Collections.Generic;
using UnityEngine;

public class UIRect : MonoBehaviour
{
	public virtual float alpha { get; set; } = 1f;
}

public class UIWidget : UIRect
{
	public Color color = Color.white;
	public int depth;

	public override float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}
}

public class UIBasicSprite : UIWidget
{
	float fFill = 1f;

	// Clamped to 0..1, as NGUI does.
	public float fillAmount
	{
		get { return fFill; }
		set { fFill = Mathf.Clamp01(value); }
	}
}

public class UISprite : UIBasicSprite
{
	public UIAtlas atlas;
	public string spriteName;
}

public class UILabel : UIWidget
{
	public string text;
}

public class UIAtlas : MonoBehaviour
{
}

public class UISpriteAnimation : MonoBehaviour
{
	public string namePrefix;

	public void Play()
	{
		enabled = true;
	}

	/// <summary>
	/// Empty in this stub; NGUI's UISpriteAnimation rewinds to its first frame and shows that
	/// sprite.
	/// </summary>
	public void ResetToBeginning()
	{
	}
}

public class EventDelegate
{
	public delegate void Callback();

	readonly Callback callback;

	public EventDelegate(Callback call)
	{
		callback = call;
	}

	public static void Set(List<EventDelegate> list, Callback callback)
	{
		list.Clear();
		list.Add(new EventDelegate(callback));
	}

	public static bool Remove(List<EventDelegate> list, Callback callback)
	{
		return list.RemoveAll(d => d.callback == callback) > 0;
	}

	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate d in list.ToArray())
		{
			d.callback();
		}
	}
}

public abstract class UITweener : MonoBehaviour
{
	public enum Style
	{
		Once,
		Loop,
		PingPong,
	}

	public Style style = Style.Once;
	public float duration = 1f;
	public float delay;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	float fFactor;
	float fDirection = 1f;
	bool bStarted;
	float fStartTime;

	public void PlayForward()
	{
		Play(true);
	}

	public void PlayReverse()
	{
		Play(false);
	}

	void Play(bool bForward)
	{
		fDirection = bForward ? 1f : -1f;
		enabled = true;
	}

	public void ResetToBeginning()
	{
		bStarted = false;
		fFactor = fDirection < 0f ? 1f : 0f;
		OnUpdate(fFactor);
	}

	internal void EngineUpdate()
	{
		if (!bStarted)
		{
			bStarted = true;
			fStartTime = Time.time + delay;
		}
		if (Time.time < fStartTime)
		{
			return;
		}
		fFactor += duration > 0f ? fDirection * Time.deltaTime / duration : fDirection;
		if (style == Style.Loop && (fFactor > 1f || fFactor < 0f))
		{
			fFactor -= fFactor > 1f ? 1f : -1f;
		}
		else if (style == Style.PingPong && (fFactor > 1f || fFactor < 0f))
		{
			fFactor = Mathf.Clamp01(fFactor);
			fDirection = -fDirection;
		}
		if (style == Style.Once && (fFactor >= 1f || fFactor <= 0f))
		{
			fFactor = Mathf.Clamp01(fFactor);
			OnUpdate(fFactor);
			enabled = false;
			EventDelegate.Execute(onFinished);
			return;
		}
		OnUpdate(fFactor);
	}

	internal override Component CloneFor(GameObject go)
	{
		UITweener tw = (UITweener)base.CloneFor(go);
		tw.onFinished = new List<EventDelegate>(onFinished);
		return tw;
	}

	protected abstract void OnUpdate(float factor);
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float factor)
	{
		UIRect rect = gameObject.FindComponent<UIRect>();
		if (rect)
		{
			rect.alpha = from + (to - from) * factor;
		}
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor)
	{
		transform.localPosition = new Vector3(from.x + (to.x - from.x) * factor, from.y + (to.y - from.y) * factor, from.z + (to.z - from.z) * factor);
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float factor)
	{
		transform.localScale = new Vector3(from.x + (to.x - from.x) * factor, from.y + (to.y - from.y) * factor, from.z + (to.z - from.z) * factor);
	}
}

public class TweenRotation : UITweener
{
	/// <summary>
	/// Empty in this stub, so the factor is ignored and nothing turns; NGUI's TweenRotation sets
	/// the local rotation between its from and to angles.
	/// </summary>
	protected override void OnUpdate(float factor)
	{
	}
}
