/*
 * Base Unity view for one entry on the competition map. It binds view-model values to write-only
 * properties whose setters push them into a slider, a place badge, a clan logo and a scrolling
 * background. Milestone widgets are built by the subclass through CreateMilestone and kept in a
 * cache that only grows, and their view models are handed back to the view model, which assigns
 * chest points to them. On Start a coroutine hides the milestone container for a frame, has the
 * view model refresh progress, then shows it again; a pending background load is released with the
 * view.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Elravan.Common.Resources;
using Elravan.Resources;
using Rambo.Services.ModelServices;
using Rambo.Services.ModelServices.Events;
using lanvetor.rambo.defData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Clans.Headhunting.CompetitionInfo
{
	public abstract class HeadhuntingCompetitionElementView<T> : GuiView<T> where T : HeadhuntingCompetitionElementViewModel
	{
		/// <summary>
		/// Grows to the largest milestone count seen and is never shrunk here, so after a smaller
		/// count the surplus widgets simply receive no chest (Points -1) from the view model.
		/// </summary>
		private readonly List<MilestoneView> _milestonesCache = new List<MilestoneView>();

		[SerializeField]
		private Slider _progressSlider;

		[SerializeField]
		private Transform _milestoneContainer;

		[SerializeField]
		private ClanLogoRenderer _clanLogo;

		[SerializeField]
		private RawImage _background;

		[SerializeField]
		private Image _placeImage;

		[SerializeField]
		private Text _placeText;

		[SerializeField]
		private Sprite[] _placeIcons;

		private IResource<Texture> _bgLoader;


		// The bound properties are written by the bindings only.
		private int Milestones
		{
			get => throw new NotSupportedException();
			set => CreateMilestones(value);
		}

		private float Progress
		{
			get => throw new NotSupportedException();
			set => _progressSlider.value = value;
		}

		private int Place
		{
			get => throw new NotSupportedException();
			set
			{
				// Place is zero-based, hence the +1 in the text; the clamp makes any place past
				// the last icon reuse the last sprite, e.g. with 3 icons place 7 shows icon 2 and
				// the text "8".
				_placeImage.sprite = _placeIcons[Mathf.Clamp(value, 0, _placeIcons.Length - 1)];
				_placeText.text = (value + 1).ToString();
			}
		}

		private bool PlaceIsVisible
		{
			get => throw new NotSupportedException();
			set => _placeImage.gameObject.SetActive(value);
		}

		private string BackgroundImage
		{
			get => throw new NotSupportedException();
			set
			{
				// Entries without a background image skip loading altogether.
				if (_background == null)
				{
					return;
				}

				// The loader is kept so OnDispose can release a load that has not finished;
				// OnBgLoaded clears it once the texture is applied.
				_bgLoader = ResourceStorage.Instance.Get<Texture>(value);
				_bgLoader?.GetAsset(OnBgLoaded);
			}
		}
		
		
		private float BackgroundOffset
		{
			get => throw new NotSupportedException();
			set
			{
				if (_background == null)
				{
					return;
				}
				
				// Only the horizontal UV offset changes, while y and size are kept, so the texture
				// slides sideways as the view model's offset changes.
				_background.uvRect = new Rect(value, _background.uvRect.y, _background.uvRect.width, _background.uvRect.height);
			}
		}

		private ClanLogoData ClanLogoData
		{
			get => throw new NotSupportedException();
			set => _clanLogo.Init(value.Logo, value.ClanDef, true);
		}

		private IEnumerator Initializing()
		{
			// The container is hidden before the first yield, so it stays inactive for exactly one
			// frame before RefreshProgress re-raises Points and Progress.
			_milestoneContainer.gameObject.SetActive(false);
			yield return null;
			ViewModel.RefreshProgress();
			_milestoneContainer.gameObject.SetActive(true);
		}

		private void OnBgLoaded(Texture s)
		{
			_background.texture = s;
			_bgLoader = null;
		}

		/// <summary>
		/// A change of MilestonesCount reaches CreateMilestones through the Milestones setter,
		/// which in turn calls back into the view model to reassign chests.
		/// </summary>
		protected override void PrepareBindings()
		{
			base.PrepareBindings();
			Bind<int>(() => Milestones, vm => vm.MilestonesCount);
			Bind<float>(() => Progress, vm => vm.Progress);
			Bind<int>(() => Place, vm => vm.Place);
			Bind<bool>(() => PlaceIsVisible, vm => vm.PlaceIsVisible);
			Bind<ClanLogoData>(() => ClanLogoData, vm => vm.CurrentClanLogoData);
			Bind<float>(() => BackgroundOffset, vm => vm.BackgroundProgress);
			Bind<string>(() => BackgroundImage, vm => vm.BackgroundImage);
		}

		private void CreateMilestones(int count)
		{
			// Nothing is destroyed when count drops below the cache size, and the whole cache, not
			// just count widgets, is passed on, so the view model matches every cached widget
			// against the chests in view.
			while (count > _milestonesCache.Count)
			{
				var milestone = CreateMilestone(_milestoneContainer);
				_milestonesCache.Add(milestone);
			}

			ViewModel.SetMilestonesViewModels(_milestonesCache.Select(m => m.ViewModel).ToArray());
		}

		protected override void OnDispose()
		{
			base.OnDispose();
			// Only non-null while a background load is still pending.
			_bgLoader?.Dispose();
		}

		/// <summary>
		/// Builds one milestone widget under the given container; the result is cached and its
		/// ViewModel is handed to the view model.
		/// </summary>
		protected abstract MilestoneView CreateMilestone(Transform milestoneContainer);


		protected override void Start()
		{
			base.Start();
			StartCoroutine(Initializing());
		}
	}
}
