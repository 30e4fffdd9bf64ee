// Stand-in for the game engine's UnityEngine API (console, simulated time): MonoBehaviour, coroutines, WaitForSeconds.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal MethodInfo[] hooks;

		public MonoBehaviour()
		{
			hooks = Runner.HooksFor(GetType());
		}

		// Runs to the first yield at once.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Runner.StartRoutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine(methodName, null);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Runner.Pick(Runner.Methods(GetType(), methodName), value, value != null);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			if (!Runner.CanRun(this))
				return null;
			IEnumerator e = Runner.Invoke(this, m, Runner.Args(m, value)) as IEnumerator;
			return e == null ? null : Runner.StartRoutine(this, e, methodName);
		}

		// Stops only coroutines started with StartCoroutine(string) under that name.
		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine co in Runner.coroutines)
				if (ReferenceEquals(co.owner, this) && co.methodName == methodName)
					co.done = true;
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine co in Runner.coroutines)
				if (ReferenceEquals(co.owner, this))
					co.done = true;
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal bool done;
		internal object wait;
		internal float resumeAt;
		internal int lastFrame = -1;
	}

	public sealed class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}
}
