// Stand-in for UnityEngine.MonoBehaviour and its coroutines: Invoke, InvokeRepeating, StartCoroutine
// (yield null, WaitForSeconds, a nested enumerator, another coroutine or a level load), print.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitingFor;
		internal float resumeAt;
		internal bool done;
		internal int frame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			stack.Push(routine);
		}

		internal bool Ready(bool endOfFrame)
		{
			switch (waitingFor)
			{
				case WaitForSeconds _: return Time.time >= resumeAt;
				case WaitForEndOfFrame _: return endOfFrame;
				case Coroutine other: return other.done;
				case AsyncOperation op: return op.isDone;
				default: return !endOfFrame;
			}
		}

		// Runs the routine to its next yield; a nested enumerator runs at once inside it.
		internal void Advance()
		{
			waitingFor = null;
			while (!done)
			{
				IEnumerator top = stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (System.Exception e) { Debug.LogException(e); done = true; return; }
				if (!more)
				{
					stack.Pop();
					done = stack.Count == 0;
					continue;
				}
				object current = top.Current;
				if (current is IEnumerator nested) { stack.Push(nested); continue; }
				waitingFor = current;
				if (current is WaitForSeconds wait) resumeAt = Time.time + wait.seconds;
				return;
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var coroutine = new Coroutine(this, routine);
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				// Unity logs this error and returns null; this stub returns a coroutine already
				// marked done, so yielding it does not wait.
				coroutine.done = true;
				return coroutine;
			}
			Engine.coroutines.Add(coroutine);
			coroutine.frame = Time.frameCount;
			coroutine.Advance();
			return coroutine;
		}

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			Engine.Invoke(this, methodName, value, value != null, out object routine);
			return routine is IEnumerator r ? StartCoroutine(r) : null;
		}

		public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Invocation(this, methodName, Time.time + time, -1f)); }

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add(new Engine.Invocation(this, methodName, Time.time + time, repeatRate));
		}

		public void CancelInvoke() { Engine.invokes.RemoveAll(i => i.owner == (object)this); }

		public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(i => i.owner == (object)this && i.method == methodName); }

		public bool IsInvoking(string methodName) { return Engine.invokes.Exists(i => i.owner == (object)this && i.method == methodName); }
	}
}
