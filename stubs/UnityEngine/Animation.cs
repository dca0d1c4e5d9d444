// Stand-in of the Unity engine: Animator, Animation and their clips as plain holders (a state played runs for its clip's length, one second by default, on the frame clock).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Clamp = 1,
		Loop = 2,
		PingPong = 4,
		ClampForever = 8
	}

	public sealed class AnimationClip : Object
	{
		public float length { get; set; } = 1f;
		public float frameRate { get; set; } = 60f;
		public WrapMode wrapMode { get; set; }
		public bool legacy { get; set; }
		public bool isLooping { get { return wrapMode == WrapMode.Loop; } }

		public void SampleAnimation(GameObject go, float time)
		{
		}
	}

	public struct AnimatorStateInfo
	{
		internal string _name;
		internal float _normalizedTime;
		internal float _length;
		internal float _speed;
		internal bool _loop;

		public int fullPathHash { get { return Animator.StringToHash("Base Layer." + _name); } }
		public int shortNameHash { get { return Animator.StringToHash(_name); } }
		public int nameHash { get { return shortNameHash; } }
		public float normalizedTime { get { return _normalizedTime; } }
		public float length { get { return _length; } }
		public float speed { get { return _speed; } }
		public float speedMultiplier { get { return 1f; } }
		public bool loop { get { return _loop; } }
		public int tagHash { get { return 0; } }

		public bool IsName(string name)
		{
			return name == _name || name == "Base Layer." + _name;
		}

		public bool IsTag(string tag)
		{
			return false;
		}
	}

	public struct AnimatorClipInfo
	{
		public AnimationClip clip { get; internal set; }
		public float weight { get; internal set; }
	}

	public class RuntimeAnimatorController : Object
	{
		public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
	}

	public abstract class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}

	/// <summary>
	/// Keeps its parameters and the state last played (Play, CrossFade, or a trigger that names the state); the
	/// state's normalizedTime runs from 0 to 1 over one second times speed.
	/// </summary>
	public class Animator : Behaviour
	{
		private readonly Dictionary<string, object> _parameters = new Dictionary<string, object>();
		private string _state = "Idle";
		private float _stateStart;

		public float speed { get; set; } = 1f;
		public int layerCount { get { return 1; } }
		public bool applyRootMotion { get; set; }
		public bool isInitialized { get { return true; } }
		public bool keepAnimatorControllerStateOnDisable { get; set; }
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
		public AnimatorCullingMode cullingMode { get; set; }
		public AnimatorUpdateMode updateMode { get; set; }

		public static int StringToHash(string name)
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
			_stateStart = Time.time - Math.Max(0f, normalizedTime);
		}

		public void Play(int stateNameHash) { Play(stateNameHash.ToString(), -1, 0f); }
		public void Play(int stateNameHash, int layer) { Play(stateNameHash.ToString(), layer, 0f); }
		public void Play(int stateNameHash, int layer, float normalizedTime) { Play(stateNameHash.ToString(), layer, normalizedTime); }

		public void CrossFade(string stateName, float normalizedTransitionDuration) { Play(stateName); }
		public void CrossFade(string stateName, float normalizedTransitionDuration, int layer) { Play(stateName); }
		public void CrossFade(string stateName, float normalizedTransitionDuration, int layer, float normalizedTimeOffset) { Play(stateName, layer, normalizedTimeOffset); }
		public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration) { Play(stateName); }

		public void SetTrigger(string name) { Play(name); }
		public void SetTrigger(int id) { Play(id); }
		public void ResetTrigger(string name) { }
		public void ResetTrigger(int id) { }

		public void SetBool(string name, bool value) { _parameters[name] = value; }
		public void SetBool(int id, bool value) { _parameters["#" + id] = value; }
		public void SetFloat(string name, float value) { _parameters[name] = value; }
		public void SetFloat(int id, float value) { _parameters["#" + id] = value; }
		public void SetInteger(string name, int value) { _parameters[name] = value; }
		public void SetInteger(int id, int value) { _parameters["#" + id] = value; }
		public bool GetBool(string name) { return Get(name, false); }
		public float GetFloat(string name) { return Get(name, 0f); }
		public int GetInteger(string name) { return Get(name, 0); }

		private T Get<T>(string name, T fallback)
		{
			object v;
			return _parameters.TryGetValue(name, out v) && v is T ? (T)v : fallback;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			var elapsed = (Time.time - _stateStart) * speed;
			return new AnimatorStateInfo { _name = _state, _normalizedTime = elapsed, _length = 1f, _speed = speed };
		}

		public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo { _name = "", _speed = speed };
		}

		public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
		{
			return new AnimatorClipInfo[0];
		}

		public bool IsInTransition(int layerIndex)
		{
			return false;
		}

		public T GetBehaviour<T>() where T : StateMachineBehaviour
		{
			return null;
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

	public enum AnimatorCullingMode
	{
		AlwaysAnimate = 0,
		CullUpdateTransforms = 1,
		CullCompletely = 2
	}

	public enum AnimatorUpdateMode
	{
		Normal = 0,
		AnimatePhysics = 1,
		UnscaledTime = 2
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
			get { return _start >= 0f && (wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong || wrapMode == WrapMode.ClampForever || time < length); }
		}
	}

	/// <summary>Legacy animation: clips by name; a clip played counts as playing for its length.</summary>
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

		public int GetClipCount()
		{
			return _states.Count;
		}

		private AnimationState State(string name, bool create)
		{
			var s = _states.Find(x => x.name == name);
			if (s == null && create)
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

		public void RemoveClip(string clipName)
		{
			_states.RemoveAll(s => s.name == clipName);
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

		public bool Play(PlayMode mode)
		{
			return Play();
		}

		public bool Play(string animation, PlayMode mode)
		{
			return Play(animation);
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

		public void Rewind()
		{
			foreach (var s in _states)
				if (s._start >= 0f)
					s._start = Time.time;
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

	public enum PlayMode
	{
		StopSameLayer = 0,
		StopAll = 4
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
		public Keyframe this[int index] { get { return _keys[index]; } }
		public WrapMode preWrapMode { get; set; }
		public WrapMode postWrapMode { get; set; }

		public int AddKey(float time, float value)
		{
			return AddKey(new Keyframe(time, value));
		}

		public int AddKey(Keyframe key)
		{
			var list = new List<Keyframe>(_keys) { key };
			list.Sort((a, b) => a.time.CompareTo(b.time));
			_keys = list.ToArray();
			return list.IndexOf(key);
		}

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

		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			var slope = timeEnd == timeStart ? 0f : (valueEnd - valueStart) / (timeEnd - timeStart);
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, slope), new Keyframe(timeEnd, valueEnd, slope, 0f));
		}

		public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, 0f), new Keyframe(timeEnd, valueEnd, 0f, 0f));
		}

		public static AnimationCurve Constant(float timeStart, float timeEnd, float value)
		{
			return new AnimationCurve(new Keyframe(timeStart, value), new Keyframe(timeEnd, value));
		}
	}
}
