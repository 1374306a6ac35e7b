// Stands in for the Unity engine: MonoBehaviour, coroutines and the yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool m_Awoken, m_OnEnabled, m_Started;
		[NonSerialized] internal List<Coroutine> m_Coroutines = new List<Coroutine>();

		// Runs at once up to the first yield; a behaviour on an inactive object cannot start one, as in Unity.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (m_Destroyed || !m_GameObject.activeInHierarchy)
			{
				Debug.Log("Error: Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			var c = new Coroutine(this, routine);
			m_Coroutines.Add(c);
			EngineHost.s_Coroutines.Add(c);
			c.Step();
			return c;
		}
		public void StopAllCoroutines() { foreach (var c in m_Coroutines.ToArray()) c.Finish(); }
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction { internal float m_Seconds; public WaitForSeconds(float seconds) { m_Seconds = seconds; } }
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
		Action<AsyncOperation> m_Completed;
		public bool isDone { get; private set; }
		// Subscribing after the end calls at once, as Unity.
		public event Action<AsyncOperation> completed { add { if (isDone) value(this); else m_Completed += value; } remove { m_Completed -= value; } }
		internal void Complete()
		{
			isDone = true;
			var c = m_Completed; m_Completed = null;
			if (c != null) EngineHost.Safe(() => c(this));
		}
	}

	// A running coroutine: a stack of enumerators, the innermost one stepping.
	public sealed class Coroutine : YieldInstruction
	{
		enum Wait { None, NextFrame, Seconds, EndOfFrame, Routine, Operation }
		internal readonly MonoBehaviour m_Owner;
		readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		readonly List<Coroutine> m_Waiters = new List<Coroutine>();
		Wait m_Wait;
		int m_Frame;
		double m_Due;
		AsyncOperation m_Op;
		bool m_Done, m_Running;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { m_Owner = owner; m_Stack.Push(routine); }

		internal bool Ready(bool endOfFrame)
		{
			if (m_Done || m_Running) return false;
			int f = EngineHost.s_Frame;
			switch (m_Wait)
			{
				case Wait.EndOfFrame: return endOfFrame && f >= m_Frame;
				case Wait.NextFrame: return !endOfFrame && f > m_Frame;
				case Wait.Seconds: return !endOfFrame && f > m_Frame && EngineHost.s_Time + 1e-6 >= m_Due;
				case Wait.Operation: return !endOfFrame && m_Op.isDone;
				default: return false;
			}
		}

		// Steps until the next yield: a nested IEnumerator runs to its end first, a Coroutine is waited for.
		internal void Step()
		{
			if (m_Done || m_Running) return;
			m_Running = true;
			m_Wait = Wait.None;
			try
			{
				while (!m_Done)
				{
					var top = m_Stack.Peek();
					bool moved;
					try { moved = top.MoveNext(); }
					catch (Exception e) { EngineHost.LogException(e); m_Running = false; Finish(); return; }
					if (m_Done) return;
					if (!moved)
					{
						m_Stack.Pop();
						if (m_Stack.Count == 0) { m_Running = false; Finish(); return; }
						continue;
					}
					object y = top.Current;
					if (y is IEnumerator nested) { m_Stack.Push(nested); continue; }
					if (y is Coroutine c) { if (c.m_Done) continue; m_Wait = Wait.Routine; c.m_Waiters.Add(this); return; }
					m_Frame = EngineHost.s_Frame;
					if (y is WaitForSeconds w) { m_Wait = Wait.Seconds; m_Due = EngineHost.s_Time + w.m_Seconds; }
					else if (y is WaitForEndOfFrame) { m_Wait = Wait.EndOfFrame; if (!EngineHost.s_InFrame || EngineHost.s_PastEndOfFrame) m_Frame++; }
					else if (y is AsyncOperation op) { m_Wait = Wait.Operation; m_Op = op; }
					else m_Wait = Wait.NextFrame;
					return;
				}
			}
			finally { m_Running = false; }
		}

		// Ends the coroutine (finished or stopped); coroutines waiting for it go on at once.
		internal void Finish()
		{
			if (m_Done) return;
			m_Done = true;
			m_Owner.m_Coroutines.Remove(this);
			EngineHost.s_Coroutines.Remove(this);
			foreach (var w in m_Waiters.ToArray()) if (w.m_Wait == Wait.Routine) w.Step();
		}
	}
}
