using System;
using System.Collections.Generic;
using evtedor.battle;
using UnityEngine;

namespace Rambo.Battle
{
	/// <summary>
	/// The deploy zones of a battle map drawn on the ground: each zone filled and outlined. The
	/// zones pulse while the player deploys and fade away once every squad is down.
	/// </summary>
	public class ActionZone : MonoBehaviour
	{
		public event Action Initialized;

		private readonly List<Renderer> _fills = new List<Renderer>();
		private readonly List<Vector3[]> _zones = new List<Vector3[]>();
		private Color _defaultColor = Color.white;
		private Color _pulseFrom;
		private Color _pulseTo;
		private float _pulsePeriod;
		private bool _pulsing;
		private float _fadeDuration;
		private float _fadeLeft;
		private Action _onFaded;

		public Vector3 LeftEdge { get; private set; }
		public Vector3 RightEdge { get; private set; }

		/// <summary>
		/// One child a zone, in the map's real coordinates (x, 0, y). The left and right edges are
		/// the zone points farthest along x.
		/// </summary>
		public static ActionZone Create(ContourDef[] zones, Material fillMaterial, Material borderMaterial)
		{
			var zone = new GameObject("DeployZones").AddComponent<ActionZone>();
			var first = true;
			foreach (var contour in zones)
			{
				var verts = contour.getRealVerts();
				var points = new Vector3[verts.length];
				for (var i = 0; i < points.Length; i++)
				{
					var v = (Vec2f)verts.__get(i);
					points[i] = new Vector3((float)v.x, 0, (float)v.y);
					if (first || points[i].x < zone.LeftEdge.x)
						zone.LeftEdge = points[i];
					if (first || points[i].x > zone.RightEdge.x)
						zone.RightEdge = points[i];
					first = false;
				}
				zone._zones.Add(points);
				zone.AddZone(points, fillMaterial, borderMaterial);
			}
			return zone;
		}

		public Vector3 GetCenterOfFirstDeployZone()
		{
			if (_zones.Count == 0 || _zones[0].Length == 0)
				return Vector3.zero;

			var sum = Vector3.zero;
			foreach (var point in _zones[0])
				sum += point;
			return sum / _zones[0].Length;
		}

		/// <summary>
		/// The fill goes from one color to the other and back in each period.
		/// </summary>
		public void Pulse(Color from, Color to, float period)
		{
			_pulseFrom = from;
			_pulseTo = to;
			_pulsePeriod = period;
			_pulsing = true;
		}

		public void SetDefault()
		{
			_pulsing = false;
			SetColor(_defaultColor);
		}

		/// <summary>
		/// The zones turn transparent over the duration; then the callback runs.
		/// </summary>
		public void Fade(float duration, Action onFaded)
		{
			_pulsing = false;
			_fadeDuration = duration;
			_fadeLeft = duration;
			_onFaded = onFaded;
		}

		private void AddZone(Vector3[] points, Material fillMaterial, Material borderMaterial)
		{
			var fill = new GameObject("Zone");
			fill.transform.SetParent(transform, false);
			var mesh = fill.AddComponent<MeshFilter>().mesh;
			mesh.vertices = points;
			var triangles = new List<int>();
			for (var i = 1; i + 1 < points.Length; i++)
			{
				triangles.Add(0);
				triangles.Add(i);
				triangles.Add(i + 1);
			}
			mesh.triangles = triangles.ToArray();
			var fillRenderer = fill.AddComponent<MeshRenderer>();
			fillRenderer.sharedMaterial = fillMaterial;
			if (fillMaterial != null)
				_defaultColor = fillMaterial.color;
			_fills.Add(fillRenderer);

			var border = new GameObject("Border");
			border.transform.SetParent(fill.transform, false);
			var line = border.AddComponent<LineRenderer>();
			line.sharedMaterial = borderMaterial;
			line.positionCount = points.Length + 1;
			for (var i = 0; i <= points.Length; i++)
				line.SetPosition(i, points[i % points.Length]);
		}

		private void Start()
		{
			if (Initialized != null)
				Initialized();
		}

		private void Update()
		{
			if (_pulsing && _pulsePeriod > 0)
			{
				SetColor(Color.Lerp(_pulseFrom, _pulseTo, Mathf.PingPong(Time.time, _pulsePeriod) / _pulsePeriod));
			}
			else if (_onFaded != null)
			{
				_fadeLeft -= Time.deltaTime;
				var color = _defaultColor;
				color.a *= Mathf.Max(0f, _fadeLeft / _fadeDuration);
				SetColor(color);
				if (_fadeLeft <= 0)
				{
					var onFaded = _onFaded;
					_onFaded = null;
					onFaded();
				}
			}
		}

		private void SetColor(Color color)
		{
			foreach (var fill in _fills)
				fill.material.color = color;
		}
	}
}
