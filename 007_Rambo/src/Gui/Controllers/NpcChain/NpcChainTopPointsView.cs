/*
 * Leaderboard dialog that shows npc-chain top entries in a vertical carousel. OnContainerSet
 * builds the carousel with this view as its row factory, so it must run before TopElementsData is
 * bound; assigning the list rebuilds the carousel and scrolls to the player's row. Create picks
 * the nightmare or standard row prefab from the view model's event flag.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Elravan.Locale;
using Rambo.Gui.Carousel;
using Rambo.NpcChain.Data;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.NpcChain
{
	[Resource("Gui/NpcChain/NpcChainTopPointsDialog")]
	public class NpcChainTopPointsView : GuiView<NpcChainTopPointsViewModel>, ICarouselFactory<NpcChainTopPointsElementData>
	{
		[SerializeField]
		private RectTransform _elementsContainer;

		[SerializeField]
		private CarouselVerticalScroller _scroller;

		[SerializeField]
		private GameObject _throbber;

		[SerializeField]
		private Text _throbberHint;

		[SerializeField]
		private ButtonHelpTooltip _buttonHelpTooltip;

		private LocalizedString _helpDescription;
		private List<NpcChainTopPointsElementData> _topElementsData;

		private bool ThrobberVisible
		{
			get => _throbber.activeSelf;
			set => _throbber.SetActive(value);
		}

		private string ThrobberHint
		{
			get => _throbberHint.text;
			set
			{
				_throbberHint.text = value;
				// The hint label is hidden when the text is null or empty.
				_throbberHint.gameObject.SetActive(!string.IsNullOrEmpty(value));

			}
		}

		private LocalizedString HelpDescription
		{
			get => _helpDescription;
			set
			{
				_helpDescription = value;
				_buttonHelpTooltip.SetText(value);
			}
		}


		private List<NpcChainTopPointsElementData> TopElementsData
		{
			get => _topElementsData;
			set
			{
				_topElementsData = value;
				_carousel.Clear();
				_carousel.Init(value);
				// First throws when no entry has IsPlayer set, so every list bound here must
				// include the player's own entry.
				_carousel.ScrollTo(value.First(z => z.IsPlayer));
			}
		}

		private Carousel<NpcChainTopPointsElementData> _carousel;
		
        public override void OnContainerSet()
        {
            base.OnContainerSet();

			// Clears the scroller before handing it to a fresh carousel.
			_scroller.Clear();
			_carousel = new Carousel<NpcChainTopPointsElementData>(_scroller, this);
        }

        protected override void PrepareBindings()
        {
	        base.PrepareBindings();
	        
	        Bind(() => ThrobberVisible, (NpcChainTopPointsViewModel vm) => vm.ThrobberVisible);
	        Bind(() => ThrobberHint, (NpcChainTopPointsViewModel vm) => vm.ThrobberHint);
	        Bind(() => HelpDescription, (NpcChainTopPointsViewModel vm) => vm.HelpDescription);
	        Bind(() => TopElementsData, (NpcChainTopPointsViewModel vm) => vm.TopElementsData);
	       
        }

        public ICarouselItem<NpcChainTopPointsElementData> Create(RectTransform parent)
        {
			// Read on each call, so every row created while the flag is set uses the nightmare
			// prefab.
			if (ViewModel.IsNightmareEvent)
				return this.GuiManager.ShowComponent<NightmareNpcChainTopPointsElementView>(parent);

	        return this.GuiManager.ShowComponent<NpcChainTopPointsElementView>(parent);
        }
	}
}
