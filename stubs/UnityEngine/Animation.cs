// Stand-in of the Unity engine: Animator, Animation and their clips as plain holders (a state played runs for its clip's length, one second by default, on the frame clock; an Animator's clip played to its end sends its events).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Loop = 2
	}

	public sealed class AnimationClip : Object
	{
		[SerializeField] private float _length = 1f;
		[SerializeField] private AnimationEvent[] _events = new AnimationEvent[0];

		public float length { get { return _length; } set { _length = value; } }
		public WrapMode wrapMode { get; set; }

		/// <summary>The clip's animation events (a prefab's content names them); they fire when the clip plays to its end.</summary>
		public AnimationEvent[] events
		{
			get { return (AnimationEvent[])_events.Clone(); }
			set { _events = value ?? new AnimationEvent[0]; }
		}
	}

	/// <summary>A call to a method of the animated object's scripts, by name.</summary>
	[Serializable]
	public sealed class AnimationEvent
	{
		public string functionName;
	}

	public struct AnimatorStateInfo
	{
		internal string _name;
		internal float _normalizedTime;
		internal float _length;
		internal float _speed;

		public int fullPathHash { get { return Animator.StringToHash("Base Layer." + _name); } }
		public int shortNameHash { get { return Animator.StringToHash(_name); } }
		public float normalizedTime { get { return _normalizedTime; } }
		public float length { get { return _length; } }
		public float speed { get { return _speed; } }

		public bool IsName(string name)
		{
			return name == _name || name == "Base Layer." + _name;
		}
	}

	public struct AnimatorClipInfo
	{
		public AnimationClip clip { get; internal set; }
		public float weight { get; internal set; }
	}

	public abstract class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}

	/// <summary>
	/// Keeps its parameters and the state last played (Play, CrossFade, or a trigger that names the state); the
	/// state's normalizedTime runs from 0 to 1 over one second times speed. Its clips (a prefab's content) are its
	/// states' clips: the first plays when it comes alive, and a clip played to its end (its length times speed,
	/// on the frame clock) sends its events to the object's scripts.
	/// </summary>
	public class Animator : Behaviour
	{
		private static readonly List<Animator> _withEvents = new List<Animator>();

		[SerializeField] private AnimationClip[] _clips;
		private readonly Dictionary<string, object> _parameters = new Dictionary<string, object>();
		private string _state = "Idle";
		private float _stateStart;
		private AnimationClip _playing;
		private float _played;

		public float speed { get; set; } = 1f;
		public int layerCount { get { return 1; } }

		internal static int StringToHash(string name)
		{
			unchecked
			{
				var h = (int)2166136261;
				foreach (var c in name ?? "")
					h = (h ^ c) * 16777619;
				return h;
			}
		}

		public void Play(string stateName) { Play(stateName, -1, 0f); }
		public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }

		public void Play(string stateName, int layer, float normalizedTime)
		{
			_state = stateName;
			// normalizedTime is read as seconds and does not shorten the wait for the clip's
			// events, which starts at zero; in Unity it is a fraction of the state's length.
			_stateStart = Time.time - Math.Max(0f, normalizedTime);
			_playing = _clips == null ? null : Array.Find(_clips, c => c != null && c.name == stateName && c.events.Length > 0);
			_played = 0f;
			if (_playing != null && !_withEvents.Contains(this))
				_withEvents.Add(this);
		}

		internal override void EngineOnEnable()
		{
			if (_clips != null && _clips.Length > 0 && _clips[0] != null)
				Play(_clips[0].name);
		}

		/// <summary>Each frame: the clips with events that played to their end send them.</summary>
		internal static void RunEvents()
		{
			foreach (var a in _withEvents.ToArray())
			{
				var clip = a._playing;
				if (!a || clip == null)
				{
					_withEvents.Remove(a);
					continue;
				}
				if (!a.isActiveAndEnabled)
					continue;
				a._played += Time.deltaTime * a.speed;
				if (a._played < clip.length)
					continue;
				// Every event of the clip fires together, once, after its length has run, whatever
				// the event's own time and even for a looping clip; Unity fires each at its time,
				// on every loop.
				a._playing = null;
				_withEvents.Remove(a);
				foreach (var e in clip.events)
					a.gameObject.SendMessage(e.functionName);
			}
		}

		/// <summary>
		/// A hash turns into a state named by its decimal digits, so Play(StringToHash("Run"))
		/// neither matches IsName("Run") nor starts a clip named Run; Unity finds the state the
		/// hash names.
		/// </summary>
		public void Play(int stateNameHash) { Play(stateNameHash.ToString(), -1, 0f); }
		public void Play(int stateNameHash, int layer) { Play(stateNameHash.ToString(), layer, 0f); }
		public void Play(int stateNameHash, int layer, float normalizedTime) { Play(stateNameHash.ToString(), layer, normalizedTime); }

		/// <summary>
		/// The transition duration is ignored and the state switches at once, so IsInTransition
		/// stays false; Unity blends over that share of the state's length.
		/// </summary>
		public void CrossFade(string stateName, float normalizedTransitionDuration) { Play(stateName); }
		public void CrossFade(string stateName, float normalizedTransitionDuration, int layer) { Play(stateName); }
		public void CrossFade(string stateName, float normalizedTransitionDuration, int layer, float normalizedTimeOffset) { Play(stateName, layer, normalizedTimeOffset); }
		public void CrossFade(int stateHashName, float normalizedTransitionDuration) { Play(stateHashName); }

		/// <summary>
		/// A trigger here plays the state of the same name and is not kept as a parameter; Unity
		/// sets the trigger and lets the controller's transitions pick the state.
		/// </summary>
		public void SetTrigger(string name) { Play(name); }
		public void SetTrigger(int id) { Play(id); }

		public void SetBool(string name, bool value) { _parameters[name] = value; }
		public void SetBool(int id, bool value) { _parameters["#" + id] = value; }
		public void SetFloat(string name, float value) { _parameters[name] = value; }
		public void SetFloat(int id, float value) { _parameters["#" + id] = value; }
		public bool GetBool(string name) { return Get(name, false); }

		private T Get<T>(string name, T fallback)
		{
			object v;
			return _parameters.TryGetValue(name, out v) && v is T ? (T)v : fallback;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			var elapsed = (Time.time - _stateStart) * speed;
			// length is always 1 and normalizedTime is seconds since Play times speed, so 0.75 s
			// at speed 2 reads 1.5 whatever the clip; Unity takes both from the state's clip.
			return new AnimatorStateInfo { _name = _state, _normalizedTime = elapsed, _length = 1f, _speed = speed };
		}

		public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
		{
			return new AnimatorClipInfo[0];
		}

		public bool IsInTransition(int layerIndex)
		{
			return false;
		}

		public T[] GetBehaviours<T>() where T : StateMachineBehaviour
		{
			return new T[0];
		}

		public void Rebind()
		{
			_state = "Idle";
			_stateStart = Time.time;
		}

		public void Update(float deltaTime)
		{
			_stateStart -= deltaTime;
		}
	}

	public sealed class AnimationState
	{
		internal readonly Animation _owner;
		internal float _start = -1f;

		internal AnimationState(Animation owner, AnimationClip clip, string name)
		{
			_owner = owner;
			this.clip = clip;
			this.name = name;
		}

		public AnimationClip clip { get; private set; }
		public string name { get; set; }
		public bool enabled { get; set; }
		public float weight { get; set; } = 1f;
		public WrapMode wrapMode { get; set; }
		public float speed { get; set; } = 1f;
		public float length { get { return clip != null ? clip.length : 0f; } }

		public float time
		{
			get { return _start < 0f ? 0f : (Time.time - _start) * speed; }
			set { _start = Time.time - value; }
		}

		public float normalizedTime
		{
			get { return length > 0f ? time / length : 1f; }
			set { time = value * length; }
		}

		internal bool Playing
		{
			get { return _start >= 0f && (wrapMode == WrapMode.Loop || time < length); }
		}
	}

	/// <summary>
	/// Legacy animation: clips by name; a clip played counts as playing for its length. On a placeholder (a prefab
	/// that is not written) every clip asked for by name is there, blank.
	/// </summary>
	public sealed class Animation : Behaviour, IEnumerable
	{
		[SerializeField] private AnimationClip _clip;
		private readonly List<AnimationState> _states = new List<AnimationState>();

		public AnimationClip clip
		{
			get { return _clip; }
			set { _clip = value; }
		}

		public bool playAutomatically { get; set; } = true;
		public WrapMode wrapMode { get; set; }

		public bool isPlaying
		{
			get { return _states.Exists(s => s.Playing); }
		}

		public AnimationState this[string name]
		{
			get { return State(name, false); }
		}

		private AnimationState State(string name, bool create)
		{
			var s = _states.Find(x => x.name == name);
			if (s == null && (create || (name != null && !ReferenceEquals(_gameObject, null) && _gameObject._placeholder)))
			{
				s = new AnimationState(this, new AnimationClip { name = name }, name);
				_states.Add(s);
			}
			return s;
		}

		public AnimationClip GetClip(string name)
		{
			var s = State(name, false);
			return s != null ? s.clip : null;
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			_states.RemoveAll(s => s.name == newName);
			_states.Add(new AnimationState(this, clip, newName));
		}

		public bool Play()
		{
			return _clip != null && Play(_clip.name);
		}

		public bool Play(string animation)
		{
			if (animation == null)
				return false;
			foreach (var s in _states)
				s._start = -1f;
			var state = State(animation, _clip != null && _clip.name == animation);
			if (state == null)
				return false;
			state._start = Time.time;
			state.enabled = true;
			return true;
		}

		public void CrossFade(string animation)
		{
			Play(animation);
		}

		public void CrossFade(string animation, float fadeLength)
		{
			Play(animation);
		}

		public bool IsPlaying(string name)
		{
			var s = State(name, false);
			return s != null && s.Playing;
		}

		public void Stop()
		{
			foreach (var s in _states)
				s._start = -1f;
		}

		public void Stop(string name)
		{
			var s = State(name, false);
			if (s != null)
				s._start = -1f;
		}

		public void Sample()
		{
		}

		public IEnumerator GetEnumerator()
		{
			return _states.ToArray().GetEnumerator();
		}

		internal override void EngineAwake()
		{
			if (_clip != null && State(_clip.name, false) == null)
				_states.Add(new AnimationState(this, _clip, _clip.name));
		}

		internal override void EngineOnEnable()
		{
			if (playAutomatically && _clip != null)
				Play(_clip.name);
		}
	}

	[Serializable]
	public struct Keyframe
	{
		public float time;
		public float value;
		public float inTangent;
		public float outTangent;

		public Keyframe(float time, float value)
		{
			this.time = time;
			this.value = value;
			inTangent = 0f;
			outTangent = 0f;
		}

		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			this.time = time;
			this.value = value;
			this.inTangent = inTangent;
			this.outTangent = outTangent;
		}
	}

	/// <summary>A curve through its keys (cubic Hermite between keys, clamped outside).</summary>
	[Serializable]
	public class AnimationCurve
	{
		[SerializeField] private Keyframe[] _keys;

		public AnimationCurve()
		{
			_keys = new Keyframe[0];
		}

		public AnimationCurve(params Keyframe[] keys)
		{
			_keys = keys ?? new Keyframe[0];
			Array.Sort(_keys, (a, b) => a.time.CompareTo(b.time));
		}

		public Keyframe[] keys
		{
			get { return (Keyframe[])_keys.Clone(); }
			set { _keys = value == null ? new Keyframe[0] : (Keyframe[])value.Clone(); }
		}

		public int length { get { return _keys.Length; } }

		public float Evaluate(float time)
		{
			if (_keys.Length == 0)
				return 0f;
			if (time <= _keys[0].time)
				return _keys[0].value;
			var last = _keys[_keys.Length - 1];
			if (time >= last.time)
				return last.value;
			for (var i = 0; i < _keys.Length - 1; i++)
			{
				var a = _keys[i];
				var b = _keys[i + 1];
				if (time > b.time)
					continue;
				var dt = b.time - a.time;
				if (dt <= 0f)
					return b.value;
				var t = (time - a.time) / dt;
				var t2 = t * t;
				var t3 = t2 * t;
				return (2f * t3 - 3f * t2 + 1f) * a.value + (t3 - 2f * t2 + t) * dt * a.outTangent
					+ (-2f * t3 + 3f * t2) * b.value + (t3 - t2) * dt * b.inTangent;
			}
			return last.value;
		}
	}
}
