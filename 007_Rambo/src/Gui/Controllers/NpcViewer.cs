/*
 * Shows a tutorial NPC next to a background panel, in one of two modes. In 3D mode, LoadNpc
 * fetches a prefab through ResourceStorage. LoadNpcFromPrefab then instantiates it under the left
 * or right container, chosen by the NPC's location, and UnloadNpc destroys the instance and
 * disposes the resource handle. In 2D mode no prefab is loaded: ShowNpcSprite fills the Image
 * paired with a scene NPC at the wanted location, and UnloadNpc only deactivates those NPCs. The
 * flag _is2d, set by Init or LoadNpc, decides which path UnloadNpc and the animation calls take.
 */
using UnityEngine;
using System.Linq;
using System;
using UnityEngine.UI;

using Elravan.Resources;


namespace Rambo.Gui.Controllers
{
	public class NpcViewer : MonoBehaviour
	{
		[SerializeField] private GameObject _containerForLeft;
		[SerializeField] private GameObject _containerForRight;
		[SerializeField] private LocationToImage[] _npcImages;
		[SerializeField] private GameObject _canvas;
		[SerializeField] private Image _background;
		[SerializeField] private Animator _backgroundAnimator;

		public event Action Clicked;

		public void Init(bool is2d = false)
		{
			_is2d = is2d;
		}

		private void OnDestroy()
		{
			// Releases the current NPC and its resource handle when the viewer goes away.
			UnloadNpc(false);
		}

		public void LoadNpc(string name, bool is2d = false)
		{
			_is2d = is2d;
			// In 2D mode nothing is loaded here, because sprites arrive later through
			// ShowNpcSprite.
			if (_is2d)
			{
				return;
			}

			// The handle is kept so UnloadNpc can dispose it, and the loaded prefab is handed to
			// LoadNpcFromPrefab.
			_resourceNpc = ResourceStorage.Instance.Get<GameObject>(name);
			_resourceNpc.GetAsset(LoadNpcFromPrefab);
		}

		public void UnloadNpc(bool animated = false)
		{
			// In 2D mode the NPCs are serialized scene objects, so they are only hidden and never
			// destroyed.
			if (_is2d)
			{
				if (_npcImages != null)
				{
					foreach (var npcImage in _npcImages)
					{
						if (npcImage != null && npcImage.Npc != null)
						{
							npcImage.Npc.gameObject.SetActive(false);
						}
					}
				}
				if (_background != null)
				{
					_background.enabled = false;
				}
				return;
			}

			if (_npc != null)
			{
				// Destruction waits for the hide animation's length so the animation can play out,
				// while _npc is cleared at once so later calls never reach the dying object.
				if (animated)
				{
					_npc.PlayHideAnimation();
					Destroy(_npc.gameObject, _npc.GetHideAnimationTime());
				}
				else
				{
					Destroy(_npc.gameObject);
				}
				_npc = null;
				_background.enabled = false;
			}

			if (_resourceNpc != null)
			{
				_resourceNpc.Dispose();
				_resourceNpc = null;
			}
		}

		public void ShowNpcSprite(string npcSprite, TutorialNpc.NpcLocation npcLocation)
		{
			// The background is enabled and its Show animation restarted only while it is hidden,
			// so a second sprite leaves the panel as it is.
			if (!_background.enabled)
			{
				_background.enabled = true;
				_backgroundAnimator.Play("Show", 0, 0f);
			}

			// Picks the serialized pair whose NPC stands at the requested location.
			var pair = _npcImages.FirstOrDefault(p => p.Npc.GetNpcLocation() == npcLocation);
			pair.Image.SetLoadableSprite(npcSprite);
			pair.Image.SetNativeSize();
			pair.Image.gameObject.SetActive(true);

			if (DeviceSafeAreaProvider.IsSafeArea())
			{
				Vector4 offsets = DeviceSafeAreaProvider.SafeAreaOffsets;
				// Left takes the x component of the safe area offsets, Right takes the z component
				// and any other location takes 0; the value becomes the image's local x position.
				float safeAreaOffset = pair.Npc.GetNpcLocation() == TutorialNpc.NpcLocation.Left ? offsets.x :
					pair.Npc.GetNpcLocation() == TutorialNpc.NpcLocation.Right ? offsets.z : 0;
				pair.Image.transform.localPosition = new Vector3(safeAreaOffset, 0, 0);

			}

			_npc = pair.Npc;
			_npc.PlayShowAnimation();
			_npc.gameObject.SetActive(true);
		}

		public void LoadNpcFromPrefab(GameObject prefab)
		{
			// _resourceNpc is hidden from UnloadNpc so that clearing the previous NPC does not
			// dispose the resource that produced this prefab; it is restored right after.
			var resourceNpc = _resourceNpc;
			_resourceNpc = null;
			UnloadNpc();
			_resourceNpc = resourceNpc;

			GameObject npcGO = Instantiate(prefab);
			_npc = npcGO.GetComponent<TutorialNpc>();
			Transform container = null;
			// A location other than Left or Right leaves container null, so the instance ends up
			// at the scene root.
			switch (_npc.GetNpcLocation())
			{
				case TutorialNpc.NpcLocation.Left:
					container = _containerForLeft.transform;
					break;
				case TutorialNpc.NpcLocation.Right:
					container = _containerForRight.transform;
					break;
			}
			npcGO.transform.SetParent(container);
			npcGO.transform.localRotation = Quaternion.identity;
			npcGO.transform.localPosition = Vector3.zero;
			npcGO.transform.localScale = Vector3.one;

			_background.enabled = true;
			_backgroundAnimator.Play("Show", 0, 0f);
		}

		public void PlayAnimation(string name, float duration, float fadeLength)
		{
			if (!_is2d)
				_npc.PlayAnimation(name, duration, fadeLength);
		}

		public void PlayHideAnimation()
		{
			if (!_is2d)
				_npc.PlayHideAnimation();
		}

		public GameObject GetCanvas()
		{
			return _canvas;
		}

		public float GetShowAnimationTime()
		{
			// With no NPC shown, both animation times read as 0.
			return _npc != null ? _npc.GetShowAnimationTime() : 0f;
		}

		public float GetHideAnimationTime()
		{
			return _npc != null ? _npc.GetHideAnimationTime() : 0f;
		}

		public TutorialNpc.NpcLocation GetNpcLocation()
		{
			return _npc.GetNpcLocation();
		}

		public void OnClick()
		{
			if (Clicked != null)
				Clicked();
		}

		/// <summary>
		/// The resource handle is held while a 3D NPC is loaded and is disposed by UnloadNpc. _npc
		/// is either the instantiated prefab or, in 2D mode, a scene NPC taken from _npcImages.
		/// </summary>
		private Elravan.Common.Resources.IResource<GameObject> _resourceNpc;
		private TutorialNpc _npc;
		private bool _is2d;

		[Serializable]
		public class LocationToImage
		{
			public TutorialNpc Npc;
			public Image Image;
		}
	}
}
