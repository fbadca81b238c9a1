/*
 * Plays an object's TweenPosition forward or in reverse and hooks a callback to its end, fetching
 * the component again on every call.
 */
using System;
using EscapeSystem;
using TweenObjExtention;

namespace GameExtention
{
	/// <summary>
	/// オブジェクトに付いたTweenの再生
	/// </summary>
	public class TweenObj
	{
		private readonly IObjEvent obj;

		public TweenObj(IObjEvent obj)
		{
			this.obj = obj;
		}

		private UITweener GetTween(TweenerType type)
		{
			return obj.GetComponent<TweenPosition>();
		}

		// isforward: trueで順再生、falseで逆再生
		public void Play(TweenerType type, bool isforward)
		{
			if (isforward)
			{
				GetTween(type).PlayForward();
			}
			else
			{
				GetTween(type).PlayReverse();
			}
		}

		public void SetFinishEvent(TweenerType type, Action callback)
		{
			// The lambda calls callback only when the tween finishes, so a null callback throws
			// then.
			GetTween(type).SetOnFinished(() => callback());
		}
	}
}
