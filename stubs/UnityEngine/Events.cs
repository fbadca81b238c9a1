// Stand-in for the engine's inspector-wired events: the listeners that a scene file would hold.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		private readonly List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) => calls.Add(call);
		public int GetPersistentEventCount() => calls.Count;
		public void Invoke() { foreach (UnityAction call in calls.ToArray()) call(); }
	}
}
