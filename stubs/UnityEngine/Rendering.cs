// Stand-in of the Unity engine: renderers, cameras (real projection math), canvases and colliders as plain holders of what is set on them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		[SerializeField] private Material[] _materials = new Material[0];
		[SerializeField] private bool _enabled = true;
		private bool _instanced;

		public bool enabled
		{
			get { return _enabled; }
			set { _enabled = value; }
		}

		/// <summary>
		/// In this stub a renderer counts as visible when it is enabled and its object is active,
		/// while Unity's isVisible means some camera renders it.
		/// </summary>
		public bool isVisible { get { return _enabled && gameObject.activeInHierarchy; } }
		public int sortingOrder { get; set; }
		/// <summary>
		/// A box of size zero at the object's position in this stub, while Unity's bounds enclose
		/// what the renderer draws.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		public Material sharedMaterial
		{
			get { return _materials.Length > 0 ? _materials[0] : null; }
			set { _materials = new[] { value }; _instanced = false; }
		}

		/// <summary>The renderer's own copy of its materials, made on first use as in the engine.</summary>
		public Material material
		{
			get
			{
				Instance();
				return _materials.Length > 0 ? _materials[0] : null;
			}
			set { sharedMaterial = value; }
		}

		public Material[] materials
		{
			get
			{
				Instance();
				return (Material[])_materials.Clone();
			}
			set
			{
				_materials = value == null ? new Material[0] : (Material[])value.Clone();
				_instanced = false;
			}
		}

		/// <summary>
		/// Does nothing in this stub, while Unity applies the block's values to the renderer.
		/// </summary>
		public void SetPropertyBlock(MaterialPropertyBlock properties)
		{
		}

		private void Instance()
		{
			if (_instanced)
				return;
			_instanced = true;
			if (_materials.Length == 0)
				_materials = new[] { new Material((Shader)null) { name = name } };
			for (var i = 0; i < _materials.Length; i++)
				if (_materials[i] != null)
					_materials[i] = new Material(_materials[i]) { name = _materials[i].name + " (Instance)" };
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
	}

	public class LineRenderer : Renderer
	{
		private Vector3[] _positions = new Vector3[0];

		public int positionCount
		{
			get { return _positions.Length; }
			set { Array.Resize(ref _positions, Math.Max(0, value)); }
		}

		public Color startColor { get; set; } = Color.white;

		public void SetPosition(int index, Vector3 position)
		{
			_positions[index] = position;
		}
	}

	public class MeshFilter : Component
	{
		[SerializeField] private Mesh _sharedMesh;

		/// <summary>
		/// Returns the shared mesh itself, while Unity's MeshFilter.mesh gives the filter its own
		/// copy of a shared mesh on first use.
		/// </summary>
		public Mesh mesh
		{
			get
			{
				if (_sharedMesh == null)
					_sharedMesh = new Mesh();
				return _sharedMesh;
			}
			set { _sharedMesh = value; }
		}
	}

	/// <summary>Keeps its settings; the projections are real (perspective or orthographic, on the screen size).</summary>
	public class Camera : Behaviour
	{
		private static readonly List<Camera> _cameras = new List<Camera>();

		[SerializeField] private float _fieldOfView = 60f;
		[SerializeField] private float _orthographicSize = 5f;
		[SerializeField] private bool _orthographic;
		[SerializeField] private float _nearClipPlane = 0.3f;
		[SerializeField] private float _farClipPlane = 1000f;

		public static Camera[] allCameras { get { return _cameras.ToArray(); } }

		public float fieldOfView { get { return _fieldOfView; } set { _fieldOfView = value; } }
		public float orthographicSize { get { return _orthographicSize; } set { _orthographicSize = value; } }
		public float depth { get; set; }
		public int cullingMask { get; set; } = -1;
		public RenderTexture targetTexture { get; set; }

		private int PixelWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
		private int PixelHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }
		private float Aspect { get { return PixelHeight == 0 ? 1f : (float)PixelWidth / PixelHeight; } }

		public Matrix4x4 cameraToWorldMatrix
		{
			get { return transform.localToWorldMatrix * Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1f, 1f, -1f)); }
		}

		public Matrix4x4 projectionMatrix
		{
			get
			{
				var m = Matrix4x4.zero;
				float n = _nearClipPlane, f = _farClipPlane;
				if (_orthographic)
				{
					m.m00 = 1f / (_orthographicSize * Aspect);
					m.m11 = 1f / _orthographicSize;
					m.m22 = -2f / (f - n);
					m.m23 = -(f + n) / (f - n);
					m.m33 = 1f;
				}
				else
				{
					var t = 1f / (float)Math.Tan(_fieldOfView * Mathf.Deg2Rad * 0.5f);
					m.m00 = t / Aspect;
					m.m11 = t;
					m.m22 = -(f + n) / (f - n);
					m.m23 = -2f * f * n / (f - n);
					m.m32 = -1f;
				}
				return m;
			}
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			var v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float x, y;
			if (_orthographic)
			{
				x = v.x / (_orthographicSize * Aspect);
				y = v.y / _orthographicSize;
			}
			else
			{
				var t = (float)Math.Tan(_fieldOfView * Mathf.Deg2Rad * 0.5f);
				var z = Math.Abs(v.z) < 1E-06f ? 1E-06f : v.z;
				x = v.x / (z * t * Aspect);
				y = v.y / (z * t);
			}
			return new Vector3(x * 0.5f + 0.5f, y * 0.5f + 0.5f, v.z);
		}

		internal Vector3 ViewportToWorldPoint(Vector3 position)
		{
			var x = (position.x - 0.5f) * 2f;
			var y = (position.y - 0.5f) * 2f;
			Vector3 v;
			if (_orthographic)
				v = new Vector3(x * _orthographicSize * Aspect, y * _orthographicSize, position.z);
			else
			{
				var t = (float)Math.Tan(_fieldOfView * Mathf.Deg2Rad * 0.5f);
				v = new Vector3(x * position.z * t * Aspect, y * position.z * t, position.z);
			}
			return transform.position + transform.rotation * v;
		}

		public Vector3 ViewportToScreenPoint(Vector3 position) { return new Vector3(position.x * PixelWidth, position.y * PixelHeight, position.z); }
		public Vector3 WorldToScreenPoint(Vector3 position) { return ViewportToScreenPoint(WorldToViewportPoint(position)); }
		/// <summary>
		/// Internal here, as is ViewportToWorldPoint, while Unity's Camera makes both public.
		/// </summary>
		internal Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(new Vector3(position.x / PixelWidth, position.y / PixelHeight, position.z)); }

		public Ray ScreenPointToRay(Vector3 position)
		{
			if (_orthographic)
				return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, _nearClipPlane)), transform.forward);
			var far = ScreenToWorldPoint(new Vector3(position.x, position.y, 1f));
			return new Ray(transform.position, far - transform.position);
		}

		internal override void EngineOnEnable()
		{
			_cameras.Add(this);
		}

		internal override void EngineOnDisable()
		{
			_cameras.Remove(this);
		}
	}

	public enum RenderMode
	{
		ScreenSpaceOverlay = 0,
		WorldSpace = 2
	}

	public sealed class Canvas : Behaviour
	{
		[SerializeField] private RenderMode _renderMode;

		public RenderMode renderMode { get { return _renderMode; } set { _renderMode = value; } }
		public Camera worldCamera { get; set; }
		public int sortingOrder { get; set; }
		public int sortingLayerID { get; set; }
		public bool overrideSorting { get; set; }
		public float scaleFactor { get; set; } = 1f;
		/// <summary>
		/// Does nothing in this stub, while Unity brings the content of all canvases up to date.
		/// </summary>
		public static void ForceUpdateCanvases()
		{
		}
	}

	/// <summary>The engine's sorting layers: the stand-in defines no layers of its own, so each layer's order is its id.</summary>
	public static class SortingLayer
	{
		public static int GetLayerValueFromID(int id)
		{
			return id;
		}
	}

	public sealed class CanvasGroup : Behaviour
	{
		[SerializeField] private float _alpha = 1f;
		[SerializeField] private bool _interactable = true;
		[SerializeField] private bool _blocksRaycasts = true;

		public float alpha { get { return _alpha; } set { _alpha = Mathf.Clamp01(value); } }
		public bool interactable { get { return _interactable; } set { _interactable = value; } }
		public bool blocksRaycasts { get { return _blocksRaycasts; } set { _blocksRaycasts = value; } }
	}

	public sealed class CanvasRenderer : Component
	{
	}

	/// <summary>Colliders keep their shape; with no physics world only their own Raycast tests anything.</summary>
	public class Collider : Component
	{
		[SerializeField] private bool _enabled = true;

		public bool enabled { get { return _enabled; } set { _enabled = value; } }
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			float distance;
			if (!_enabled || !bounds.IntersectRay(ray, out distance) || distance > maxDistance)
				return false;
			hitInfo.point = ray.GetPoint(distance);
			hitInfo.distance = distance;
			hitInfo.collider = this;
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		[SerializeField] private Vector3 _center = Vector3.zero;
		[SerializeField] private Vector3 _size = Vector3.one;

		public Vector3 center { get { return _center; } set { _center = value; } }
		public Vector3 size { get { return _size; } set { _size = value; } }

		public override Bounds bounds
		{
			// The object's rotation is left out of this box, while Unity's bounds is the
			// axis-aligned box around the rotated collider.
			get { return new Bounds(transform.TransformPoint(_center), Vector3.Scale(_size, transform.lossyScale)); }
		}
	}
}
