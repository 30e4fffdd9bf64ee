// Stand-in for the game engine's UnityEngine API (console, simulated time): blank audio clips and sources whose play state follows real time, not timeScale.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;

		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	// Play position of a clip or film, worked out from Time.realtimeSinceStartup when asked (a struct, so clones copy it).
	internal struct Playhead
	{
		bool running, paused;
		float t0, p0, pos;

		float Now { get { return p0 + (Time.realtimeSinceStartup - t0); } }

		void Tick(float length, bool loop)
		{
			if (running && !loop && Now >= length)
			{
				running = false;
				paused = false;
				pos = 0f;
			}
		}

		public bool Running(float length, bool loop)
		{
			Tick(length, loop);
			return running;
		}

		public float Get(float length, bool loop)
		{
			Tick(length, loop);
			if (!running)
				return pos;
			return loop && length > 0f ? Now % length : Now;
		}

		public void Set(float value, float length, bool loop)
		{
			Tick(length, loop);
			if (running)
			{
				p0 = value;
				t0 = Time.realtimeSinceStartup;
			}
			else
				pos = value;
		}

		// Starts or resumes; true when it started from stopped (not from a pause).
		public bool Start(float length, bool loop)
		{
			Tick(length, loop);
			if (running)
				return false;
			bool fresh = !paused;
			p0 = pos;
			t0 = Time.realtimeSinceStartup;
			running = true;
			paused = false;
			return fresh;
		}

		public void Pause(float length, bool loop)
		{
			if (!Running(length, loop))
				return;
			pos = Get(length, loop);
			running = false;
			paused = true;
		}

		public void Stop()
		{
			running = false;
			paused = false;
			pos = 0f;
		}
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public bool loop;
		public bool playOnAwake = true;
		AudioClip current;
		Playhead head;
		float oneShotEnd = float.NegativeInfinity;
		int startFrame = -1;

		float Length { get { return current != null ? current.length : 0f; } }
		bool Usable { get { return enabled && gameObject.activeInHierarchy; } }

		// Changing the clip stops what was playing.
		public AudioClip clip
		{
			get { return current; }
			set
			{
				if (!ReferenceEquals(value, current))
					head.Stop();
				current = value;
			}
		}

		public float time
		{
			get { return head.Get(Length, loop); }
			set { head.Set(value, Length, loop); }
		}

		public bool isPlaying
		{
			get { return Usable && ((current != null && head.Running(Length, loop)) || Time.realtimeSinceStartup < oneShotEnd); }
		}

		// Resumes after Pause; from stopped starts at `time`; while playing restarts from 0.
		public void Play()
		{
			if (!Usable || current == null)
				return;
			if (head.Running(Length, loop))
				head.Stop();
			startFrame = Time.frameCount;
			if (head.Start(Length, loop))
				System.Console.WriteLine("[sound] " + current.name + " @ " + gameObject.name);
		}

		public void Pause() { head.Pause(Length, loop); }

		public void Stop()
		{
			head.Stop();
			oneShotEnd = float.NegativeInfinity;
		}

		public void PlayOneShot(AudioClip c, float volumeScale = 1f)
		{
			if (!Usable || c == null)
				return;
			oneShotEnd = System.Math.Max(oneShotEnd, Time.realtimeSinceStartup + c.length);
			startFrame = Time.frameCount;
			System.Console.WriteLine("[sound] " + c.name + " @ " + gameObject.name);
		}

		// Coming alive (again) rewinds what played before, unless started this frame; playOnAwake starts the clip.
		internal override void EngineEnable()
		{
			if (startFrame != Time.frameCount)
				Stop();
			if (playOnAwake && !isPlaying)
				Play();
		}
	}
}
