// Stand-in for the iTween tweening library: MoveTo/RotateTo over game time, then the oncomplete message.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutQuad }

	static List<iTween> running = new List<iTween>();

	bool rotate, finished;
	Vector3 from, to;
	float duration = 1f, elapsed;
	EaseType ease;
	string oncomplete;
	GameObject oncompletetarget;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, args, false, "position", target.transform.position);
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		Launch(target, args, true, "rotation", target.transform.eulerAngles);
	}

	static void Launch(GameObject target, Hashtable args, bool rotate, string key, Vector3 from)
	{
		// A new tween of the same kind on the same object replaces the running one.
		running.RemoveAll(t => t == null || t.finished);
		foreach (iTween old in running.FindAll(t => t.gameObject == target && t.rotate == rotate))
		{
			old.finished = true;
			Destroy(old);
		}
		running.RemoveAll(t => t.finished);
		iTween tw = target.AddComponent<iTween>();
		tw.rotate = rotate;
		tw.from = from;
		tw.to = args.ContainsKey(key) ? (Vector3)args[key] : from;
		if (args.ContainsKey("time"))
			tw.duration = System.Convert.ToSingle(args["time"]);
		// Without an easetype the tween runs linearly, the enum's first value; iTween's default
		// ease is easeOutExpo, which is not offered here.
		if (args.ContainsKey("easetype"))
			tw.ease = (EaseType)args["easetype"];
		tw.oncomplete = args["oncomplete"] as string;
		tw.oncompletetarget = args.ContainsKey("oncompletetarget") ? args["oncompletetarget"] as GameObject : target;
		running.Add(tw);
	}

	void Update()
	{
		if (finished)
			return;
		elapsed += Time.deltaTime;
		// The small margin absorbs float drift from summing deltaTime.
		float t = elapsed + 0.0001f >= duration ? 1f : elapsed / duration;
		if (t < 1f)
		{
			float e = ease == EaseType.easeOutQuad ? t * (2f - t) : t;
			if (rotate)
				transform.eulerAngles = new Vector3(Turn(from.x, to.x, e), Turn(from.y, to.y, e), Turn(from.z, to.z, e));
			else
				transform.position = from + (to - from) * e;
			return;
		}
		if (rotate)
			transform.eulerAngles = to;
		else
			transform.position = to;
		finished = true;
		Destroy(this);
		if (!string.IsNullOrEmpty(oncomplete) && oncompletetarget != null)
			oncompletetarget.SendMessage(oncomplete, SendMessageOptions.DontRequireReceiver);
	}

	// Interpolates one Euler axis the shortest way round.
	static float Turn(float a, float b, float e)
	{
		float d = ((b - a) % 360f + 540f) % 360f - 180f;
		return a + d * e;
	}
}
