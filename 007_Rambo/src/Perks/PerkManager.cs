/*
 * Gathers changes from clan research, the game state, the player's base skin bonuses and statues
 * into one PerksSourceChanged event, and hands out perk providers taken from the shared logic.
 * Init must run before any event is raised, and Dispose removes the same handlers. Skin and
 * statues are followed in two stages: while the object is null the manager listens on the player's
 * change event for it, and once it exists it listens on the object itself. Each time the player
 * data is replaced, both subscriptions are rebuilt and listeners are notified.
 */
using System;
using evtedor.modules.perks;
using Rambo.Models;
using Rambo.SharedLogic;
using lanvetor.rambo.clanData;

namespace Rambo.Perks
{
	public class PerkManager
	{
		/// <summary>
		/// The clan whose perkGradeResearchChanged event is currently subscribed, kept so that
		/// handler can be removed when the clan changes or on Dispose.
		/// </summary>
		private ClanData _clanData;
		private ClanManager _clanManager;
		private ISharedLogic _logic;

		public PerkManager(ISharedLogic logic, ClanManager clanManager)
		{
			_logic = logic;
			_clanManager = clanManager;
		}

		public event Action PerksSourceChanged;

		/// <summary>
		/// Research must be subscribed before skin and statues, because each later step reads the
		/// current _logic state. Removing the selfChanged handler before adding it keeps a single
		/// handler if Init is called again.
		/// </summary>
		public void Init()
		{
			_logic.ClanChanged += OnClanChanged;
			ResubscribeToResearch();

			GameStateManager.GameStateChanged += OnGameStateChanged;

			UpdateSubscriptionToSkin();
			UpdateSubscriptionToStatues();
			// The player's data comes anew (self) with each switch back to his own map.
			_logic.Data.selfChanged -= OnSelfChanged;
			_logic.Data.selfChanged += OnSelfChanged;
		}

		private void OnSelfChanged(lanvetor.rambo.gameData.PlayerData self)
		{
			UpdateSubscriptionToSkin();
			UpdateSubscriptionToStatues();
			if (PerksSourceChanged != null)
				PerksSourceChanged();
		}

		/// <summary>
		/// Removing the handler before adding it keeps one handler even when this runs many times.
		/// With no skin yet, BaseSkinChanged calls back here. Once a skin exists, only its bonus
		/// changes are followed, and the baseSkinChanged subscription is left removed.
		/// </summary>
		private void UpdateSubscriptionToSkin()
		{
			_logic.Data.self.baseSkinChanged -= BaseSkinChanged;
			if (_logic.Data.self.baseSkin == null)
				_logic.Data.self.baseSkinChanged += BaseSkinChanged;
			else
			{
				_logic.Data.self.baseSkin.activeSkinBonusChanged -= SkinBonusesChanged;
				_logic.Data.self.baseSkin.activeSkinBonusChanged += SkinBonusesChanged;
			}
		}

		/// <summary>
		/// Same two-stage scheme as the skin: wait on statuesChanged while statues is null, then
		/// follow item changes of the statues collection.
		/// </summary>
		private void UpdateSubscriptionToStatues()
		{
			_logic.Data.self.statuesChanged -= StatuesChanged;
			if (_logic.Data.self.statues == null)
				_logic.Data.self.statuesChanged += StatuesChanged;
			else
			{
				_logic.Data.self.statues.ItemChanged -= StatuesBonusesChanged;
				_logic.Data.self.statues.ItemChanged += StatuesBonusesChanged;
			}
		}

		/// <summary>
		/// On the global map the target is always the player, whatever the shared logic would
		/// return.
		/// </summary>
		public IPerksProvider GetTargetPerkProvider()
		{
			if (GameStateTools.IsGlobalMap(GameStateManager.GameState))
				return GetSelfPerkProvider();

			return _logic.GetTargetPerkProvider();
		}

		public IPerksProvider GetSelfPerkProvider()
		{
			return _logic.GetSelfPerkProvider();
		}

		public IPerksProvider GetClanPerkProvider()
		{
			return _logic.GetClanPerkProvider(_clanManager.GetClanPerksTrees());
		}
		
		public IPerksProvider GetEmptyPerkProvider()
		{
			return EmptyPerkProvider.instance;
		}

		/// <summary>
		/// Removes the handlers added by Init and the subscription helpers. The skin and statues
		/// handlers are removed from the objects current at this moment.
		/// </summary>
		public void Dispose()
		{
			_logic.ClanChanged -= OnClanChanged;
			if (_clanData != null)
				_clanData.perkGradeResearchChanged -= OnResearchChanged;

			_logic.Data.selfChanged -= OnSelfChanged;
			_logic.Data.self.baseSkinChanged -= BaseSkinChanged;
			_logic.Data.self.statuesChanged -= StatuesChanged;

			GameStateManager.GameStateChanged -= OnGameStateChanged;
			if (_logic.Data.self.baseSkin != null)
				_logic.Data.self.baseSkin.activeSkinBonusChanged -= SkinBonusesChanged;
			if (_logic.Data.self.statues != null)
				_logic.Data.self.statues.ItemChanged -= StatuesBonusesChanged;
		}

		private void StatuesBonusesChanged(string statueId, lanvetor.rambo.gameData.Statue __)
		{
			if (PerksSourceChanged != null)
				PerksSourceChanged();
		}

		private void SkinBonusesChanged(string bonus)
		{
			if (PerksSourceChanged != null)
				PerksSourceChanged();
		}

		/// <summary>
		/// Detaches from the previous clan before attaching to the current one. With no clan,
		/// _clanData stays null, and Dispose skips it.
		/// </summary>
		private void ResubscribeToResearch()
		{
			if (_clanData != null)
			{
				_clanData.perkGradeResearchChanged -= OnResearchChanged;
				_clanData = null;
			}

			if (_logic.Clan != null)
			{
				_clanData = _logic.Clan;
				_clanData.perkGradeResearchChanged += OnResearchChanged;
			}
		}

		private void OnResearchChanged(PerkGradeResearch research)
		{
			if (PerksSourceChanged != null)
				PerksSourceChanged();
		}

		/// <summary>
		/// The clan argument is ignored, and the current clan is read from _logic.Clan instead.
		/// </summary>
		private void OnClanChanged(ClanData clan)
		{
			ResubscribeToResearch();
			if (PerksSourceChanged != null)
				PerksSourceChanged();
		}

		public void BaseSkinChanged(lanvetor.rambo.gameData.BaseSkinData skin)
		{
			UpdateSubscriptionToSkin();
		}

		public void StatuesChanged(object statues)
		{
			UpdateSubscriptionToStatues();
		}

		private void OnGameStateChanged(GameState state)
		{
			if (PerksSourceChanged != null)
				PerksSourceChanged();
		}
	}
}
