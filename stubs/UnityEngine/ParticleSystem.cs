// Stand-in of the Unity engine: ParticleSystem, a plain particle list (emitted particles live for their lifetime on the frame clock; nothing is drawn).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class ParticleSystem : Component
	{
		private readonly List<Particle> _particles = new List<Particle>();
		private float _lastUpdate;
		[SerializeField] private float _startLifetime = 5f;
		[SerializeField] private bool _emissionEnabled = true;

		public struct Particle
		{
			public Vector3 position { get; set; }
			public Vector3 velocity { get; set; }
			public Color32 startColor { get; set; }
			public float startSize { get; set; }
			public float startLifetime { get; set; }
			internal float remainingLifetime;
		}

		public struct EmitParams
		{
			private Vector3? _position;
			private Vector3? _velocity;
			private Color32? _startColor;
			private float? _startSize;
			private float? _startLifetime;

			public Vector3 position { get { return _position ?? Vector3.zero; } set { _position = value; } }
			public Vector3 velocity { get { return _velocity ?? Vector3.zero; } set { _velocity = value; } }
			public Color32 startColor { get { return _startColor ?? new Color32(255, 255, 255, 255); } set { _startColor = value; } }
			public float startSize { get { return _startSize ?? 1f; } set { _startSize = value; } }
			public float startLifetime { get { return _startLifetime ?? -1f; } set { _startLifetime = value; } }
		}

		public struct MinMaxCurve
		{
			public float constantMax { get; set; }
		}

		public struct MainModule
		{
			private readonly ParticleSystem _system;

			internal MainModule(ParticleSystem system)
			{
				_system = system;
			}

			public MinMaxCurve startLifetime
			{
				get { return new MinMaxCurve { constantMax = _system._startLifetime }; }
			}
		}

		public struct EmissionModule
		{
			private readonly ParticleSystem _system;

			internal EmissionModule(ParticleSystem system)
			{
				_system = system;
			}

			public bool enabled
			{
				get { return _system._emissionEnabled; }
				set { _system._emissionEnabled = value; }
			}
		}

		public MainModule main { get { return new MainModule(this); } }
		public EmissionModule emission { get { return new EmissionModule(this); } }

		public int particleCount
		{
			get
			{
				Age();
				return _particles.Count;
			}
		}

		/// <summary>
		/// Play and Stop have empty bodies here, so nothing starts or stops emitting: particles
		/// appear only through Emit. In Unity, Play starts the simulation and emission, and Stop
		/// halts emission.
		/// </summary>
		public void Play() { }
		public void Play(bool withChildren) { }
		public void Stop() { }
		public void Stop(bool withChildren) { }
		public void Clear() { _particles.Clear(); }

		public void Emit(EmitParams emitParams, int count)
		{
			Age();
			var lifetime = emitParams.startLifetime >= 0f ? emitParams.startLifetime : _startLifetime;
			for (var i = 0; i < count; i++)
				_particles.Add(new Particle
				{
					position = emitParams.position,
					velocity = emitParams.velocity,
					startColor = emitParams.startColor,
					startSize = emitParams.startSize,
					startLifetime = lifetime,
					remainingLifetime = lifetime
				});
		}

		public int GetParticles(Particle[] particles)
		{
			Age();
			var n = Math.Min(particles.Length, _particles.Count);
			for (var i = 0; i < n; i++)
				particles[i] = _particles[i];
			return n;
		}

		public void SetParticles(Particle[] particles, int size)
		{
			_particles.Clear();
			for (var i = 0; i < size && i < particles.Length; i++)
				_particles.Add(particles[i]);
		}

		/// <summary>Moves the particles on by the time passed and drops the expired ones.</summary>
		private void Age()
		{
			// Particles age only when particleCount, Emit or GetParticles calls this, and they
			// move in a straight line at their velocity, whereas Unity steps a playing system
			// every frame.
			var dt = Time.time - _lastUpdate;
			_lastUpdate = Time.time;
			if (dt <= 0f)
				return;
			for (var i = _particles.Count - 1; i >= 0; i--)
			{
				var p = _particles[i];
				p.remainingLifetime -= dt;
				if (p.remainingLifetime <= 0f)
				{
					_particles.RemoveAt(i);
					continue;
				}
				p.position += p.velocity * dt;
				_particles[i] = p;
			}
		}
	}
}
