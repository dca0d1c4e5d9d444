/*
 * Lists the duel participants in a carousel. The carousel is created in OnContainerSet and builds
 * its items through this view's ICarouselFactory.Create, which shows a DuelParticipantElementView
 * and initialises it with the game id. When the bound Participants list changes, the carousel is
 * cleared and refilled.
 */
using Rambo.Gui.Carousel;
using System.Collections.Generic;
using UnityEngine;
using Rambo.Social;
using Rambo.Services.ViewServices;

namespace Rambo.Gui.Controllers.MiniGames.DuelClub
{
    [Resource("Gui/MiniGames/DuelClub/CompetitionStageView")]
    public class CompetitionStageView : GuiView<CompetitionStageViewModel>, ICarouselFactory<DuelClubPlayerGameData>
    {
        #region Private fields
        [SerializeField] CarouselScroller _scroller;
        [SerializeField] Transform _playerContainer;

        Carousel<DuelClubPlayerGameData> _carousel;
        #endregion

        #region Bindable properties

        IList<DuelClubPlayerGameData> Participants
        {
            get { return null; }
            // The work is deferred to the next frame; a null list leaves the carousel empty, and
            // otherwise it is refilled and the scroller is reset.
            set { this.WaitNextFrame(() => { _carousel.ClearItems(); if (value == null) return; _carousel.Init(value); _carousel.ResetScroller(); }); }
        }
        #endregion

        #region ICarouselFactory methods

        ICarouselItem<DuelClubPlayerGameData> ICarouselFactory<DuelClubPlayerGameData>.Create(RectTransform parent)
        {
            var participants = this.Use<IGuiManager>().ShowComponent<DuelParticipantElementView>(parent);
            participants.ViewModel.Initialize(ViewModel.GameId);
            return participants;
        }
        #endregion

        #region GuiView methods

        protected override void PrepareBindings()
        {
            base.PrepareBindings();
            this.Bind(() => Participants, vm => vm.Participants);
        }

        public override void OnContainerSet()
        {
            base.OnContainerSet();
            // Must exist before the Participants binding fires, because the setter's deferred
            // action uses _carousel.
            _carousel = new Carousel<DuelClubPlayerGameData>(_scroller, this);
        }
        #endregion
    }
}
