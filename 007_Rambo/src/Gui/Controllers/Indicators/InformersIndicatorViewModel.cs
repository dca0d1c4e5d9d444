/*
 * Supplies the informers indicator with a lock flag, a count text, visibility and an end time,
 * drawn from the informers model and the player's informers data. OnContainerSet subscribes to
 * informer changes and tutorial stage events and sets the first EndTime, and OnDispose detaches
 * those handlers. Each informer change recomputes EndTime, schedules a tick at the event's end so
 * the indicator refreshes when the event expires, and raises change notifications for every bound
 * property.
 */
using Elravan.Common;
using Rambo.Gui;
using Rambo.Models;
using Rambo.SharedLogic;
using Rambo.Tools;

using System;
using System.Linq.Expressions;

using lanvetor;

namespace Rambo.Gui.Controllers.Indicators
{
    public class InformersIndicatorViewModel : BaseIndicatorViewModel
    {
        private const string ITEM_IMAGE_KEY = "icon_informan";
        /// <summary>
        /// Pending tick at the informers event end; replaced on each change so at most one is held.
        /// </summary>
        private ITickEvent _informersTick;

        public InformersIndicatorViewModel(IViewModelFactory factory) : base(factory)
        {
        }

		public override string IconName
		{
			get
			{
				return ITEM_IMAGE_KEY;
			}
		}

		public override bool Visible
        {
            // SetEndTime writes -1 when the event is inactive, so the EndTime check hides the
            // indicator outside the event even on a primary owned map or the global map.
            get { return base.Visible && (DataCenter.MapModel.IsPrimaryOwnedMap() || GameStateManager.GameState == GameState.GlobalMap) && EndTime >= 0; }
        }

		public bool BaseLocked
		{
			get 
            {
                // Locked only when informers data exists and the count is below the requirement,
                // e.g. 3 of 5 is locked and 5 of 5 is opened.
                return Logic.Data.self.informers != null && DataCenter.InformersModel.InformersCount < DataCenter.InformersModel.InformersNeeded;
            }
		}

		public string InformersText
		{
			get
			{
                // Produces text such as "3/5"; without informers data the label is emptied
                // instead.
                return Logic.Data.self.informers != null ? String.Format("{0}/{1}", DataCenter.InformersModel.InformersCount, DataCenter.InformersModel.InformersNeeded) : String.Empty;
			}
		}

		/// <summary>
		/// Visible depends on the game state through its map check, so a state change re-evaluates
		/// it.
		/// </summary>
		protected override void OnGameStateChanged(GameState state)
		{
            PropertyChanged(() => Visible);
		}
		
		public override int Weight 
		{
			get { return WeightConstants.INFORMERS; }
		}
		
		public override void OnContainerSet()
		{
			base.OnContainerSet();
			
			// Both the model event and the raw data event end in OnInformersChanged, so either
			// source refreshes the same properties.
			DataCenter.InformersModel.InformersChanged += OnInformersChanged;
            Logic.Data.self.informersChanged += SelfInformersChanged;
			
			// The tutorial may be absent, so its events are hooked only when present; OnDispose
			// uses the same guard.
			if (DataCenter.Tutorial != null)
			{
				DataCenter.Tutorial.TutorStageStarted += OnTutorChanged;
				DataCenter.Tutorial.TutorStageDone += OnTutorChanged;
			}
			
			SetEndTime();
		}

		private void OnTutorChanged()
		{
			PropertyChanged(() => Visible);
		}
		
		private void SelfInformersChanged(lanvetor.rambo.gameData.InformersData data)
		{
            OnInformersChanged();
		}
		
		protected override void OnDispose()
		{
			DataCenter.InformersModel.InformersChanged -= OnInformersChanged;
            Logic.Data.self.informersChanged -= SelfInformersChanged;
			
			if (DataCenter.Tutorial != null)
			{
				DataCenter.Tutorial.TutorStageStarted -= OnTutorChanged;
				DataCenter.Tutorial.TutorStageDone -= OnTutorChanged;
			}

			base.OnDispose();
		}
		
		private void UpdateInformersTick()
		{			
			// The old tick is released first, so a repeated change does not leave two callbacks
			// pending.
			DisposeTick(ref _informersTick);

			if (Logic.Queries.IsInformersEventActive(Logic.TimeProvider.GetTime()))
			{
				double endTime = Logic.Data.self.informers.endTime;
				// When the tick fires, OnInformersChanged runs again; if the event is then
				// inactive, EndTime becomes -1 and Visible turns false.
				_informersTick = Logic.GlobalTicks.AddAt(endTime, OnInformersChanged);
			}
		}
		
		private void OnInformersChanged()
        {
			SetEndTime();
			UpdateInformersTick();
			
			PropertyChanged(() => BaseLocked);
			PropertyChanged(() => InformersText);
			PropertyChanged(() => Visible);
		}

		private void SetEndTime()
		{
			// -1 marks "no active event" and is what the EndTime >= 0 test in Visible rejects.
			EndTime = Logic.Queries.IsInformersEventActive(Logic.TimeProvider.GetTime()) ? Logic.Data.self.informers.endTime : -1;
		}
    }
}
