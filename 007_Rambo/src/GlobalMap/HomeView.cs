/*
 * View for the player's own home cell. Its menu holds only a GoHome button, which returns to the
 * home game state. The bubble is redrawn whenever the cell model's level changes. It subscribes to
 * LevelChanged after base Init sets _model and unsubscribes in OnDispose before the base cleanup.
 */
using System.Collections.Generic;
using Rambo.SharedLogic;
using Rambo.Views.Behaviours;
using UnityEngine.Events;

namespace Rambo.GlobalMap
{
	public class HomeView : GlobalMapItemView
	{
		public override void Init(ISharedLogic logic, GlobalMapItem model, Services.ModelServices.IDataCenter dataCenter, Services.ViewServices.IGuiManager guiManager, Elravan.Common.ITickScheduler tickScheduler)
		{
            base.Init(logic, model, dataCenter, guiManager, tickScheduler);
	    
            _model.LevelChanged += OnLevelChanged;
		}

	    protected override void AddMenuButtons(Dictionary<CanvasButtonType, UnityAction> buttons)
	    {
	        buttons.Add(CanvasButtonType.GoHome, GoHome);
	    }

	    private void GoHome()
		{
			GameStateManager.ReturnHome();
		}

        private void OnLevelChanged(int? level)
        {
            UpdateBubble();
        }

        protected override void OnDispose()
        {
            _model.LevelChanged -= OnLevelChanged;
            base.OnDispose();
        }
    }
}
