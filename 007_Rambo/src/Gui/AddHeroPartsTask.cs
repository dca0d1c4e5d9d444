/*
 * Wraps the hero-parts reward display as a battle-end reward animation task. Start builds a
 * manager from the stored logic, GUI and data objects, subscribes to its completion, then
 * initialises it with the reward and source id. When the manager finishes, Complete is raised with
 * this task.
 */
using Elravan.Common;
using Rambo.Fx.Chest;
using Rambo.SharedLogic;
using lanvetor.rambo.gameData;
using System;
using UnityEngine;

namespace Rambo.Gui
{
	public class AddHeroPartsTask : IBattleEndRewardAnimationTask, ITask<IBattleEndRewardAnimationTask>
	{
		private readonly ISharedLogic _logic;

		private readonly GuiManager _guiManager;

		private readonly DataCenter _dataCenter;

		private readonly AddHeroPartsClientResult _heroParts;

		private readonly string _sourceId;

		public Action<IBattleEndRewardAnimationTask> Complete
		{
			get;
			set;
		}

		public Action<IBattleEndRewardAnimationTask> Error
		{
			get;
			set;
		}

		public int Priority
		{
			get
			{
				// Every instance reports the same priority of 0.
				return 0;
			}
		}

		public AddHeroPartsTask(ISharedLogic logic, GuiManager guiManager, DataCenter dataCenter, AddHeroPartsClientResult heroParts, string sourceId)
		{
			this._logic = logic;
			this._guiManager = guiManager;
			this._dataCenter = dataCenter;
			this._heroParts = heroParts;
			this._sourceId = sourceId;
		}

		public void Start()
		{
			AddHeroPartsManager addHeroPartsManager = new AddHeroPartsManager(this._logic, this._guiManager, this._dataCenter);
			// Subscribing before Init means a completion raised during Init still reaches
			// EffectComplete.
			addHeroPartsManager.Complete += new Action(this.EffectComplete);
			addHeroPartsManager.Init(this._heroParts, this._sourceId);
		}

		private void EffectComplete()
		{
			if (this.Complete != null)
			{
				this.Complete(this);
			}
		}

		public void Stop()
		{
		}
	}
}
