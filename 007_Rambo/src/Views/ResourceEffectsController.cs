/*
 * Supplies per-resource effect prefabs and anchor points to an EffectsController as its
 * IEffectDataProvider. Awake builds a table from resource name to effect type to link, using the
 * serialized links. CreateEffect, DestroyEffect and HasEffect walk the given resource names with
 * one shared enumerator. CreateEffect hands this object to the controller while the enumerator
 * sits on each resource, so GetPrefabName and GetParent, which read the current resource, answer
 * for that resource. OnDestroy removes every effect at each anchor point.
 */
#region Using Block
using System;
using System.Collections.Generic;
using Rambo.Common;
using Rambo.Services.ViewServices;
using UnityEngine;
using Elravan.Log;
using Rambo.Fx;
using Rambo.Views.Behaviours;
using Object = UnityEngine.Object;

#endregion

namespace Rambo.Views
{

	public class ResourceEffectsController : MonoBehaviour, IEffectDataProvider
	{

		[Serializable]
		private class ResourceEffectLink
		{
			public string Resource;
			public List<Effects.EffectLink> Link;
		}

		[SerializeField]
		private ResourceEffectLink[] _resourceEffectLinks;

		private EffectsController _fxController;
		private Dictionary<string, Dictionary<EffectType, Effects.EffectLink> > _resourceEffects = new Dictionary<string, Dictionary<EffectType, Effects.EffectLink> >();

		public void SetFxController(EffectsController fxController)
		{
			_fxController = fxController;
		}

		protected virtual void Awake()
		{
			foreach (var resourceLink in _resourceEffectLinks)
			{
				// Only the first entry for a resource name counts; later entries with that name
				// are skipped, as are repeated effect types within one entry.
				if (!_resourceEffects.ContainsKey(resourceLink.Resource))
				{
					var effect = new Dictionary<EffectType, Effects.EffectLink>();
					_resourceEffects.Add(resourceLink.Resource, effect);
					foreach (var link in resourceLink.Link)
					{
						if (!effect.ContainsKey(link.EffectType))
						{
							effect[link.EffectType] = new Effects.EffectLink(link.EffectType, link.EffectPrefabName.Name, link.EffectPoint);
						}
					}
				}
			}
		}

		protected virtual void OnDestroy()
		{
			if (_fxController != null && _resourceEffects != null)
			{
				foreach (KeyValuePair<string, Dictionary<EffectType, Effects.EffectLink>> resourceEffect in _resourceEffects)
				{
					foreach (KeyValuePair<EffectType, Effects.EffectLink> link in resourceEffect.Value)
					{
						if (link.Value != null && link.Value.EffectPoint != null)
						{
							_fxController.DestroyEffect(link.Value.EffectPoint.transform, link.Key);
						}
					}
				}
				_fxController = null;
			}

			_resourceEffects = null;
		}

		private Effects.EffectLink GetEffectLink(EffectType type, string resType)
		{
			if (resType != null && _resourceEffects.ContainsKey(resType) && _resourceEffects[resType].ContainsKey(type))
			{
				return _resourceEffects[resType][type];
			}
			// A null resource or a missing pair logs an error and returns null, so GetPrefabName
			// and GetParent also return null.
			Tracer.LogError("Can't get effect link for type: " + type + " and resType: " + resType + ". Effects.length = " + _resourceEffects.Count);
			return null;
		}

		/// <summary>
		/// Shared cursor over the resource names being processed; each HasEffect, CreateEffect or
		/// DestroyEffect call replaces it.
		/// </summary>
		public IEnumerator<string> ResourceEnumerator { get; private set; }

		public bool HasEffect(EffectType type, IEnumerable<string> resTypes)
		{
			var result = false;
			if (_fxController != null && resTypes != null)
			{
				ResourceEnumerator = resTypes.GetEnumerator();
				while (ResourceEnumerator.MoveNext())
				{
					// True if any of the resources has the effect at its anchor point.
					result |= _fxController.HasEffect(GetParent(type), type);
				}
			}
			return result;
		}

		public void CreateEffect(EffectType type, IEnumerable<string> resTypes, Action<GameObject> callback = null)
		{
			if (_fxController == null || resTypes == null)
			{
				return;
			}
			ResourceEnumerator = resTypes.GetEnumerator();
			while (ResourceEnumerator.MoveNext())
			{
				_fxController.CreateEffect(this, type, callback);
			}
		}

		public void DestroyEffect(EffectType type, IEnumerable<string> resTypes)
		{
			if (_fxController == null || resTypes == null)
			{
				return;
			}
			ResourceEnumerator = resTypes.GetEnumerator();
			while (ResourceEnumerator.MoveNext())
			{
				_fxController.DestroyEffect(GetParent(type), type);
			}
		}

		public string GetPrefabName(EffectType type)
		{
			var link = GetEffectLink(type, ResourceEnumerator.Current);
			return link != null ? link.EffectPrefabName.Name : null;
		}

		public Transform GetParent(EffectType type)
		{
			string resource = null;
			try
			{
				// If reading Current throws, as some enumerators do before the first or after the
				// last element, the walk is reset and the first resource name is used.
				resource = ResourceEnumerator.Current;
			}
			catch (Exception)
			{
				ResourceEnumerator.Reset();
			    ResourceEnumerator.MoveNext();
				resource = ResourceEnumerator.Current;
			}
			var link = GetEffectLink(type, resource);
			return link != null ? link.EffectPoint.transform : null;
		}

		public static void PlayGrabResourceGuiEffect(IGuiManager guiManager, GameObject go, string resourceType, int amount)
		{
			// The position is read before the object is reparented onto the top canvas, since
			// reparenting moves it.
			Vector3 parentDeployTilePosition = go.transform.position;
			if (guiManager.TopCanvas != null)
			{
				GrabResourceGuiEffect grabResources = go.GetComponent<GrabResourceGuiEffect>();
				grabResources.transform.InitializeParent(guiManager.TopCanvas.transform);
				grabResources.Init(resourceType, "+" + amount);
				// Viewport coordinates run 0 to 1, so scaling by the canvas size gives canvas
				// units: (0.5, 0.25) on an 800 by 600 canvas becomes (400, 150).
				Vector2 screenPoint = CameraManager.Instance.ActiveCamera.WorldToViewportPoint(parentDeployTilePosition);
				screenPoint.Scale(guiManager.TopCanvas.CanvasRect.size);
				(grabResources.transform as RectTransform).anchoredPosition = screenPoint;
			}
		}
	}
}
