/*
 * Marks a hero unavailable while the heroes model reports it locked by an NPC chain. It listens
 * globally to chain changes and chain state changes, and to the hero's own chain slot id change.
 * All three are funneled into one availability announcement.
 */
using Elravan.Locale;
using Rambo.Gui.Controllers.Elements;
using Rambo.Models;

namespace Rambo.Gui.Controllers.TroopsTemplates
{
	public class NpcChainChecker : HeroAvailabilityChecker
	{
		public override DisabledHeroCardParams DisabledHeroCardParams
		{
			get
			{
				LocalizedString description = "hero_used_in_npc_chain".Localize();
				return DisabledHeroCardParams.CreateCommonParams(description);
			}
		}

		private NpcChainsModel NpcChainsModel => DataCenter.NpcChainsModel;

		protected override bool GetIsAvailable()
		{
			return !HeroesModel.IsLockedByNpcChain(HeroId);
		}

		protected override void Subscribe()
		{
			NpcChainsModel.NpcChainChanged += OnNpcChainChanged;
			NpcChainsModel.NpcChainStateChanged += OnNpcChainStateChanged;
		}

		protected override void Unsubscribe()
		{
			NpcChainsModel.NpcChainChanged -= OnNpcChainChanged;
			NpcChainsModel.NpcChainStateChanged -= OnNpcChainStateChanged;
		}

		protected override void Unsubscribe(HeroModel heroModel)
		{
			heroModel.HeroNpcChainSlotIdChanged -= OnHeroNpcChainSlotIdChanged;
		}

		protected override void Subscribe(HeroModel heroModel)
		{
			heroModel.HeroNpcChainSlotIdChanged += OnHeroNpcChainSlotIdChanged;
		}

		private void OnHeroNpcChainSlotIdChanged()
		{
			OnHeroAvailabilityChanged();
		}

		/// <summary>
		/// Only a change to the chain slot stored in the hero's own data is announced.
		/// </summary>
		private void OnNpcChainChanged(string npcChainSlotId, NpcChainSquadModel squadModel)
		{
			if (HeroId == null)
			{
				return;
			}

			if (HeroModel.Data.npcChainId == npcChainSlotId)
			{
				OnHeroNpcChainSlotIdChanged();
			}
		}

		/// <summary>
		/// Any chain state change is announced for a set hero, without checking which chain
		/// changed.
		/// </summary>
		private void OnNpcChainStateChanged()
		{
			if (HeroId == null)
			{
				return;
			}

			OnHeroNpcChainSlotIdChanged();
		}
	}
}
