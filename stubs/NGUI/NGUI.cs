// Stand-in for the third-party UI kit: widgets, labels, sprites, panels, buttons, anchors,
// scroll views and tweens, with only the members that the game calls. Nothing is drawn;
// a tween moves its value over frames and then calls its finish callbacks.
using System.Collections.Generic;
using UnityEngine;

/// <summary>A callback, or a public method of a target by name with its arguments, as a
/// button's onClick list in a scene file holds it.</summary>
public class EventDelegate
{
	public delegate void Callback();
	public Callback callback;
	public MonoBehaviour target { get; }
	public string methodName { get; }
	public EventDelegate(Callback call) { callback = call; }

	public EventDelegate(MonoBehaviour target, string methodName, params object[] parameters)
		: this(() => target.GetType().GetMethod(methodName).Invoke(target, parameters))
	{
		this.target = target;
		this.methodName = methodName;
	}

	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate d in list.ToArray()) d.callback();
	}
}

public abstract class UIRect : MonoBehaviour
{
	public float alpha = 1f;
	public GameObject cachedGameObject => gameObject;
	public Transform cachedTransform => transform;
}

public class UIWidget : UIRect
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;
	public void ResizeCollider() { }
}

public abstract class UIBasicSprite : UIWidget { }

public class UI2DSprite : UIBasicSprite
{
	public Sprite sprite2D { get; set; }
}

public class UILabel : UIWidget
{
	public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }
	public string text { get; set; } = "";
	public Overflow overflowMethod { get; set; }
}

public class UIPanel : UIRect
{
	public Vector2 GetViewSize() => new Vector2(Screen.width, Screen.height);
}

public class UIAnchor : MonoBehaviour
{
	public Vector2 pixelOffset;
	public bool runOnlyOnce = true;
	public void AnchorUpdate() { }
}

/// <summary>A click runs onClick; isEnabled turns the button's collider on and off.</summary>
public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	public bool isEnabled
	{
		get { Collider2D c = GetComponent<Collider2D>(); return c == null || c.enabled; }
		set { Collider2D c = GetComponent<Collider2D>(); if (c != null) c.enabled = value; }
	}
}

public class UICamera : MonoBehaviour
{
	public Camera cachedCamera => GetComponent<Camera>();
	public static Camera mainCamera => FindObjectOfType<UICamera>()?.cachedCamera;
}

public class UICenterOnChild : MonoBehaviour
{
	public GameObject centeredObject { get; private set; }
	public void CenterOn(Transform target) => centeredObject = target?.gameObject;
	public void Recenter() { }
}

public class UIScrollBar : MonoBehaviour { }

public class UIScrollView : MonoBehaviour
{
	public UIWidget.Pivot contentPivot;
	public UIPanel panel => GetComponent<UIPanel>();
	public void ResetPosition() { }
}

/// <summary>Plays its factor from 0 to 1 over duration seconds, then calls onFinished.</summary>
public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public float tweenFactor;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	private int direction = 1;

	public void PlayForward() => Play(1);
	public void PlayReverse() => Play(-1);

	private void Play(int dir)
	{
		direction = dir;
		enabled = true;
		Sample(tweenFactor);
	}

	public void ResetToBeginning()
	{
		tweenFactor = direction > 0 ? 0f : 1f;
		Sample(tweenFactor);
	}

	public void SetOnFinished(EventDelegate.Callback del) => onFinished = new List<EventDelegate> { new EventDelegate(del) };

	private void Update()
	{
		tweenFactor = Mathf.Clamp01(tweenFactor + direction * Time.deltaTime / (duration > 0f ? duration : 0.0001f));
		Sample(tweenFactor);
		if (tweenFactor == (direction > 0 ? 1f : 0f))
		{
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
	}

	protected abstract void Sample(float factor);
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;
	public float value { get; private set; } = 1f;

	protected override void Sample(float factor)
	{
		value = Mathf.Lerp(from, to, factor);
		UIRect rect = GetComponent<UIRect>();
		if (rect != null) rect.alpha = value;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void Sample(float factor) => transform.localPosition = Vector3.Lerp(from, to, factor);
}

public class TweenRotation : UITweener
{
	public Vector3 from, to;
	protected override void Sample(float factor) => transform.localEulerAngles = Vector3.Lerp(from, to, factor);
}
