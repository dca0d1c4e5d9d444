/*
 * Displays one headhunting competition entry bound to its view model. PrepareBindings routes
 * milestone count, progress, clan logo, background offset and background image into property
 * setters that update the widgets. Milestone views are created on demand and cached, and the view
 * models of the whole cache are passed back to the view model. The background texture loads
 * asynchronously; a loader still pending is disposed together with the view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using Elravan.Common.Resources;
using Rambo.Services.ViewServices;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Clans.Headhunting.CompetitionInfo
{
	[Resource("Gui/ClanHeadhunting/CompetitionElementView")]
	public class HeadhuntingCompetitionElementView : GuiView<HeadhuntingCompetitionElementViewModel>
	{
		[SerializeField]
		private Slider _progressSlider;

		[SerializeField]
		private Transform _milestoneContainer;

		[SerializeField]
		private ClanLogoRenderer _clanLogo;

		[SerializeField]
		private RawImage _background;

		/// <summary>
		/// Only grows; a lower count leaves extra milestone views in place.
		/// </summary>
		private readonly List<MilestoneView> _milestonesCache = new List<MilestoneView>();
		private IResource<Texture> _bgLoader;

		private int Milestones
		{
			get { return _milestonesCache.Count; }
			set { CreateMilestones(value); }
		}

		private float Progress
		{
			get { return _progressSlider.value; }
			set { _progressSlider.value = value; }
		}

		/// <summary>
		/// Only the setter matters; it starts the texture load, and the getter always returns null.
		/// </summary>
		private string BackgroundImage
		{
			get { return null; }
			set
			{
				_bgLoader = Elravan.Resources.ResourceStorage.Instance.Get<Texture>(value);
				if (_bgLoader != null)
				{
					_bgLoader.GetAsset(OnBgLoaded);
				}
			}
		}

		private float BackgroundOffset
		{
			get { return _background.uvRect.x; }
			// Replaces only the uv x offset, keeping y, width and height unchanged.
			set { _background.uvRect = new Rect(value, _background.uvRect.y, _background.uvRect.width, _background.uvRect.height); }
		}

		private HeadhuntingCompetitionElementViewModel.ClanLogoData ClanLogoData
		{
			get { return default(HeadhuntingCompetitionElementViewModel.ClanLogoData); }
			set { _clanLogo.Init(value.Logo, value.ClanDef, true); }
		}

		private void OnBgLoaded(Texture s)
		{
			_background.texture = s;
			// Clearing the loader after delivery keeps OnDispose from disposing a finished load.
			_bgLoader = null;
		}

		protected override void PrepareBindings()
		{
			base.PrepareBindings();

			Bind(() => Milestones, vm => vm.MilestonesCount);
			Bind(() => Progress, vm => vm.Progress);
			Bind(() => ClanLogoData, vm => vm.CurrentClanLogoData);
			Bind(() => BackgroundOffset, vm => vm.BackgroundProgress);
			Bind(() => BackgroundImage, vm => vm.BackgroundImage);
		}

		/// <summary>
		/// Adds views until the cache reaches the count (a cache of 2 with a count of 5 adds 3),
		/// then passes every cached view model, so the array can be longer than the count.
		/// </summary>
		private void CreateMilestones(int count)
		{
			while (count > _milestonesCache.Count)
			{
				var milestone = Use<IGuiManager>().ShowComponent<MilestoneView>(_milestoneContainer);
				_milestonesCache.Add(milestone);
			}

			ViewModel.SetMilestonesViewModels(_milestonesCache.Select(m => m.ViewModel).ToArray());
		}

		protected override void OnDispose()
		{
			base.OnDispose();
			// Only a load that has not finished is disposed here.
			if (_bgLoader != null)
			{
				_bgLoader.Dispose();
			}
		}
	}
}
