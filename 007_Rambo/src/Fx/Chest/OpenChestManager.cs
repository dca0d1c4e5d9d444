/*
 * Drives the chest-opening reward screens. Single opened chests and ready results are shown
 * through the ChestController effect. Batches of chests, pack results, hero rewards and ability
 * cards become OpenChestTask objects that DataCenter.OpenChestQueue plays in order. Each show path
 * stores the results and the drum flag in fields before calling Init, and OnControllerInited and
 * OnComplete later read those fields, so a new call replaces what an earlier one stored.
 * Additional rewards are included only when the player's current tier reaches their required tier.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using Elravan.Server;
using Elravan.SharedLogic;
using Rambo.Gui;
using Rambo.Gui.Controllers;
using Rambo.Gui.Data;
using Rambo.SharedLogic;
using lanvetor;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using haxe;

namespace Rambo.Fx.Chest
{
	class OpenChestManager : UiEffectManager<ChestController>
	{
		/// <summary>
		/// Results of the chest being shown. OnControllerInited passes them to the controller, and
		/// GetHero and GetHeroFromHeroPart read element 0, so the array must be non-empty by then.
		/// </summary>
		private OpenChestResult[] _result;
		private bool _withDrum;

		/// <summary>
		/// Callback for the latest list-based ShowCommonReward; a newer call overwrites it.
		/// </summary>
		private Action _commonRewardShowed;

		public OpenChestManager(IContainerDependent containerDependent) : base(containerDependent)
		{
			Complete += OnComplete;
		}

		public void OpenChest(string chestDefId)
		{
			// Decided from the chest definition before the server call. It is true if any reward
			// in any category can give a hero or a hero part, and it turns on the drum.
			bool hasHeroes = Logic.Defs.chests[chestDefId].rewardCategories.Values.Any(categories => 
				categories.Any(r => r.reward.hero != null || r.reward.heroPart != null)
			);

			Logic.ServerCommands.OpenChest(chestDefId, result =>
			{
				ShowChestResult(chestDefId, result, hasHeroes);
			});
		}

		private void OnCommonRewardShowed(IBattleEndRewardAnimationTask task)
		{
			// It is registered as both the completion and the error handler. It detaches itself
			// and clears the callback after calling it, so a second notification finds nothing to
			// call.
			DataCenter.OpenChestQueue.Complete -= OnCommonRewardShowed;
			DataCenter.OpenChestQueue.Error -= OnCommonRewardShowed;

			if(_commonRewardShowed != null)
				_commonRewardShowed();

			_commonRewardShowed = null;
		}

		public void ShowCommonReward(IEnumerable<string> chests, IEnumerable<OpenChestResult> results, Action completed = null)
		{
			var tasks = new List<OpenChestTask>();

			// Chests are queued first, then the ready results; a chest id listed twice yields two
			// tasks. results must not be null.
			if(chests != null)
			{
				foreach(var chest in chests)
				{
					var task = new OpenChestTask(Logic, GuiManager, DataCenter);
					task.InitOpenChest(chest);
					tasks.Add(task);
				}
			}

			foreach (var result in results)
			{
				var task = new OpenChestTask(Logic, GuiManager, DataCenter);
				task.InitShowChestResult(null, new [] {result});
				tasks.Add(task);
			}

			_commonRewardShowed = completed;

			DataCenter.OpenChestQueue.Start(tasks, OnCommonRewardShowed, OnCommonRewardShowed);
		}

		private static IEnumerable<string> GetAllChests(RewardDef reward)
		{
			// Expands the count map into repeated ids, e.g. a→2, b→1 gives a, a, b; null chests
			// give an empty sequence.
			return reward.chests != null ? reward.chests.SelectMany(chest => Enumerable.Repeat(chest.Key, chest.Value)) : Enumerable.Empty<string>();
		}

		public void ShowCommonReward(CommonRewardDef reward, IEnumerable<OpenChestResult> results, Action completed = null)
		{
			var allChests = GetAllChests(reward);
			if(reward.additionalRewards != null && reward.additionalRewards.Length > 0)
			{
				// Additional rewards below the current tier are skipped before their chests are
				// expanded.
				allChests = allChests.Concat(reward.additionalRewards.Where(IsAvailable).SelectMany(GetAllChests)); 
			}

			ShowCommonReward(allChests, results, completed);
		}

		/// <summary>
		/// Makes one task per chest copy and one per hero ability card copy; a null reward gives an
		/// empty list.
		/// </summary>
		private List<OpenChestTask> GetOpenChestTask(RewardDef reward)
		{
			var tasks = new List<OpenChestTask>();

			if(reward == null)
			{
				return tasks;
			}

			if(reward.chests != null)
			{
				foreach(var chest in reward.chests)
				{
					for(var i = 0; i < chest.Value; i ++)
					{
						var task = new OpenChestTask(Logic, GuiManager, DataCenter);
						task.InitOpenChest(chest.Key);
						tasks.Add(task);
					}

				}
			}

			if(reward.heroAbilities != null)
			{
				foreach(var ability in reward.heroAbilities)
				{
					for(var i = 0; i < ability.count; i++)
					{
						var task = new OpenChestTask(Logic, GuiManager, DataCenter);
						// The card result is built locally from the definition's id and level
						// rather than obtained by opening a chest.
						var result = new OpenChestResult(new CollectHeroAbilityCardResult(ability.defId, ability.level));
						task.InitShowChestResult(null, new []{result});
						tasks.Add(task);

					}
				}
			}

			return tasks;
		}

		private bool IsAvailable(AdditionalRewardDef reward)
		{
			var currentTierLevel = DataCenter.AdditionalRewardsModel.CurrentTierLevel;
			// A null tier never qualifies; e.g. tier 3 passes requiredTierLevel 2 or 3 but not 4.
			return currentTierLevel != null && currentTierLevel >= reward.requiredTierLevel;
		}

		public void ShowCommonReward(CommonRewardDef reward, int[] heroRewards, Action<IBattleEndRewardAnimationTask> onComplete = null, Action<IBattleEndRewardAnimationTask> onError = null)
		{
			// A null reward starts no queue, so neither onComplete nor onError is called.
			if (reward == null)
			{
				return;
			}

			var tasks = new List<Rambo.Gui.OpenChestTask>();

			foreach (var hero in heroRewards)
			{
				var task = new OpenChestTask(Logic, GuiManager, DataCenter);

				// Each hero id is wrapped in JSON and parsed into a result, e.g. 12 becomes
				// {"hero":"12"}; heroRewards must not be null.
				var result = new OpenChestResult(Json.parse(string.Format("{{\"hero\":\"{0}\"}}", hero)));
				task.InitShowPackResult(string.Empty, new[] { result });

				tasks.Add(task);
			}

			// Queue order: heroes first, then the base reward's chests and ability cards, then
			// those of each available additional reward.
			tasks.AddRange(GetOpenChestTask(reward));

			if(reward.additionalRewards != null && reward.additionalRewards.Length > 0)
			{
				tasks.AddRange(reward.additionalRewards.Where(IsAvailable).SelectMany(GetOpenChestTask));
			}

			DataCenter.OpenChestQueue.Start(tasks, onComplete, onError);
		}

		public void OpenChests(string chestId, int amount)
		{
			var tasks = new List<OpenChestTask>();

			// An amount of zero or less starts the queue with an empty list.
			for(var i = 0; i < amount; i ++)
			{
				var task = new OpenChestTask(Logic, GuiManager, DataCenter);
				task.InitOpenChest(chestId);
				tasks.Add(task);
			}

			DataCenter.OpenChestQueue.Start(tasks, null, null);
		}

		public void ShowPackResults(string packId, OpenChestResult[] result)
		{
			_withDrum = false;
			_result = result;
			// Pack results always use the goldChest definition's prefab, with the drum off.
			Init(Logic.Defs.chests["goldChest"].prefabId);
		}

		public void ShowChestResult(string chestDefId, OpenChestResult[] result, bool withDrum)
		{
			_withDrum = withDrum;
			_result = result;
			Init(Logic.Defs.chests[chestDefId].prefabId);

			if (_withDrum)
			{
				// The drum is set up after Init, on the same results.
				InitDrum(chestDefId, _result);
			}
		}

		public void ShowChestResult(OpenChestResult[] result)
		{
			_withDrum = false;
			_result = result;
			Init();
		}

		protected override void OnControllerInited(ChestController controller)
		{
			// Drum delay handed to the controller: 1.5 s with the drum, otherwise 0.
			var drumDelaySec = _withDrum ? 1.5f : 0f;
			Action<string> heroPartsAction = _modal.SetText;
			// With more than two results (e.g. three), hero-part text goes to the hero parts label
			// instead of the general text.
			if (_result.Length > 2)
				heroPartsAction = _modal.SetHeroPartsLabel;

			controller.Init(Logic,
				this.DataCenter,
				GuiManager,
				drumDelaySec,
				heroPartsAction,
				_modal.SetHeroName, 
				_modal.ShowShareButtons,
				SetModalClickClose,
				_withDrum, 
				_result);
		}

		/// <summary>
		/// Runs on every completion, because it is subscribed in the constructor. The hero comes
		/// from the first result, either directly or from a hero part that completed a hero. The
		/// rating dialog is offered only when that hero's definition exists and the owned hero
		/// count is a multiple of four, e.g. 8 heroes yes, 9 no.
		/// </summary>
		protected void OnComplete()
		{
			var heroId = GetHero();
			if (heroId == -1)
			{
				heroId = GetHeroFromHeroPart();
			}

			if(heroId != -1)
			{
				var hero = Logic.Data.self.heroes[heroId];
				
				if (Logic.Defs.heroes.ContainsKey(hero.defId) && (Logic.Data.self.heroes.Count % 4 == 0) && RatingDialog.TryShow(DataCenter, GuiManager))
				{
					return;
				}
			}
		}

		/// <summary>
		/// Returns the hero id of the first result, or -1 when it has none.
		/// </summary>
		private int GetHero()
		{
			if(_result[0].hero != null)
			{
				return (int)_result[0].hero;
			}

			return -1;
		}

		/// <summary>
		/// Returns the hero id only when the first result's hero part reports addedHero as true;
		/// otherwise -1.
		/// </summary>
		private int GetHeroFromHeroPart()
		{
			if(_result[0].heroPart != null)
			{
				if(_result[0].heroPart.result.addedHero != null)
				{
					if((bool)_result[0].heroPart.result.addedHero)
					{
						return (int)_result[0].heroPart.heroId;
					}
				}
			}

			return -1;
		}
	}
}
