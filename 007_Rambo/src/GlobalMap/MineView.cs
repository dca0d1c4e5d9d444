/*
 * View for a mine cell, built on the enemy player view. An unowned mine, or one held by another
 * player, keeps the base enemy menu; the player's own mine gets only a GoHome button, which opens
 * that mine. A change of owner rebuilds the menu and the bubble. The enemy-change period comes
 * from the mine-specific common variable, and the popup is the mine popup.
 */
using lanvetor.rambo.gameData;
using Rambo.SharedLogic;
using Rambo.Fx;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Elravan.Audio;
using System.Collections.Generic;
using Elravan.Common;
using Rambo.Views.Behaviours;
using UnityEngine.Events;

namespace Rambo.GlobalMap
{
	public class MineView : EnemyPlayerView
	{
		public override void Init(ISharedLogic logic, GlobalMapItem model, IDataCenter dataCenter, IGuiManager guiManager, ITickScheduler tickScheduler)
		{
            base.Init(logic, model, dataCenter, guiManager, tickScheduler);
	        
            _model.PlayerIdChanged += OnPlayerIdChanged;
        }

        private void OnPlayerIdChanged(string cellId, string playerId)
        {
            InitAndShowMenu();
            UpdateBubble();
        }
        protected override double ChangePeriod
        {
            get { return DataCenter.Defs.commonVariables.changeEnemyPeriodForMines; }
        }

        protected override void AddMenuButtons(Dictionary<CanvasButtonType, UnityAction> buttons)
		{
		    // A null owner or any other player's id keeps the base enemy buttons; only the
		    // player's own mine switches to GoHome.
		    if (_model.PlayerId == null ||_model.PlayerId != DataCenter.PlayerModel.PlayerId)
		    {
		        base.AddMenuButtons(buttons);
				return;
		    }
		        
            buttons.Add(CanvasButtonType.GoHome, GoHome);
		}

	    public override void PlayEffect(System.Action<UnityEngine.GameObject> completeCallback)
	    {
	        // The flag is cleared before the fireworks start, so each queued request plays once;
	        // when nothing is queued, completeCallback is not called.
	        if (IsQueuedToPlayEffect)
	        {
	            IsQueuedToPlayEffect = false;
	            CreateEffect(EffectType.Fireworks, completeCallback);
	            PlaySound(AudioLibrary.Fireworks);
	        }
	    }

	    private void GoHome()
		{
			GameStateManager.GoToMine(_model.PlayerMapId, _model.CellId, null);
		}

        protected override IPopupInitializer CreatePopupInitializer()
            => new MineMapItemPopupInitializer(_model, DataCenter);

        protected override void OnDispose()
        {
            // The model check guards dispose of a view whose Init never set a model.
            if (_model != null)
            {
                _model.PlayerIdChanged -= OnPlayerIdChanged;
            }
            base.OnDispose();
        }
    }
}
