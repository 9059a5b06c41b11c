// Stand-in for the Unity engine: a running coroutine (a stack of nested enumerators and what it waits for).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

public sealed class Coroutine : YieldInstruction
{
	internal readonly MonoBehaviour owner;
	readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
	internal bool done;
	int resumeFrame;
	float until;
	Coroutine waitFor;
	AsyncOperation waitOp;

	internal Coroutine(MonoBehaviour owner, IEnumerator routine)
	{
		this.owner = owner;
		stack.Push(routine);
	}

	internal bool Ready
	{
		get
		{
			return !done && Time.frameCount >= resumeFrame && PlayerLoop.Due(until)
				&& (waitFor == null || waitFor.done) && (waitOp == null || waitOp.isDone);
		}
	}

	internal void Step()
	{
		waitFor = null;
		waitOp = null;
		until = 0f;
		while (!done && stack.Count > 0)
		{
			IEnumerator e = stack.Peek();
			bool more;
			try
			{
				more = e.MoveNext();
			}
			catch (Exception ex)
			{
				Debug.LogException(ex);
				done = true;
				return;
			}
			if (!more)
			{
				stack.Pop();
				continue;
			}
			object y = e.Current;
			resumeFrame = Time.frameCount + (PlayerLoop.running ? 1 : 0);
			if (y is WaitForEndOfFrame && !PlayerLoop.inCoroutinePhase) resumeFrame = Time.frameCount;
			else if (y is WaitForSeconds) until = Time.time + ((WaitForSeconds)y).seconds;
			else if (y is Coroutine) waitFor = (Coroutine)y;
			else if (y is AsyncOperation) waitOp = (AsyncOperation)y;
			else if (y is IEnumerator)
			{
				stack.Push((IEnumerator)y);
				continue;
			}
			return;
		}
		done = true;
	}
}
