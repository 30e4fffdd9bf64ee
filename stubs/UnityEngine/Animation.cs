// Stand-in for the game engine's UnityEngine API (console, simulated time): animator parameters and a straight-line navigation agent.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		// Settable in the stand-in: how many layers the controller has.
		public int layerCount = 1;
		Dictionary<string, bool> bools;
		Dictionary<string, float> floats;
		Dictionary<int, float> weights;

		public void SetBool(string name, bool value) { (bools ??= new Dictionary<string, bool>())[name] = value; }
		public bool GetBool(string name) { bool v; return bools != null && bools.TryGetValue(name, out v) && v; }
		public void SetFloat(string name, float value) { (floats ??= new Dictionary<string, float>())[name] = value; }
		public float GetFloat(string name) { float v; return floats != null && floats.TryGetValue(name, out v) ? v : 0f; }
		public void SetLayerWeight(int layer, float w) { (weights ??= new Dictionary<int, float>())[layer] = w; }

		// The engine asks the object's scripts for root motion once a frame.
		internal override void EngineUpdate()
		{
			gameObject.SendMessage("OnAnimatorMove", null, SendMessageOptions.DontRequireReceiver);
		}
	}

	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public float stoppingDistance;
		public bool hasPath { get; private set; }
		Vector3 target;
		Vector3 moved;
		bool stopped;

		public Vector3 destination
		{
			get { return hasPath ? target : transform.position; }
			set
			{
				target = value;
				hasPath = true;
			}
		}

		public Vector3 velocity { get { return enabled ? moved : Vector3.zero; } }
		public float remainingDistance { get { return hasPath ? Vector3.Distance(transform.position, target) : 0f; } }

		public void Stop() { stopped = true; moved = Vector3.zero; }
		public void Resume() { stopped = false; }
		public void ResetPath() { hasPath = false; moved = Vector3.zero; }

		// Straight toward the destination at speed, turning to face the way it walks.
		internal override void EngineUpdate()
		{
			moved = Vector3.zero;
			if (!enabled || !hasPath || stopped || Time.deltaTime <= 0f)
				return;
			Vector3 from = transform.position;
			Vector3 to = Vector3.MoveTowards(from, target, speed * Time.deltaTime);
			transform.position = to;
			Vector3 step = to - from;
			moved = step / Time.deltaTime;
			Vector3 flat = new Vector3(step.x, 0f, step.z);
			if (flat.sqrMagnitude > 1e-8f)
				transform.rotation = Quaternion.LookRotation(flat);
		}
	}
}
