using System.Collections.Generic;
using System.Linq;
using Elravan.Resources;
using evtedor.modules.duelClub;
using Rambo.Models.Competition.DuelClub;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;

namespace Rambo.Models.Competition
{
	public static class DuelClubDataExtensions
	{
		/// <summary>
		/// Returns the group whose weights contain the modifier; First throws if no group contains
		/// it.
		/// </summary>
		public static string GetModifierGroup(this DuelModifiersGenerationData modifiersData, string modifierId)
		{
			return modifiersData.generationGroups.First(g => g.Value.modifierWeights.ContainsKey(modifierId)).Key;
		}

		/// <summary>
		/// The last id in each current-modifier array is the active one; a null map gives an empty
		/// list, and an empty array would throw.
		/// </summary>
		public static List<string> GetActiveModifierIds(this DuelClubMapData mapData)
		{
			var result = new List<string>();
			if (mapData == null)
			{
				return result;
			}

			foreach (var modifiers in mapData.currentModifiers.Values)
			{
				result.Add(modifiers[modifiers.Length - 1]);
			}

			return result;
		}

		/// <summary>
		/// A passed modifier is Passed, or New if it was also activated (as the rules name an
		/// activated modifier); any other modifier is Unknown. Add throws if the same id is active in two slots.
		/// </summary>
		public static Dictionary<string, DuelClubModifierState> GetActiveModifiersStates(this lanvetor.rambo.gameData.DuelClubMapData mapData)
		{
			var result = new Dictionary<string, DuelClubModifierState>();
			foreach (var modifiers in mapData.currentModifiers.Values)
			{
				var modifierId = modifiers[modifiers.Length - 1];
				DuelClubModifierState state;
				if (mapData.passedModifiers.ContainsValue(modifierId))
				{
					if (mapData.activatedModifiers.ContainsValue(modifierId))
					{
						state = DuelClubModifierState.New;
					}
					else
					{
						state = DuelClubModifierState.Passed;
					}
				}
				else
				{
					state = DuelClubModifierState.Unknown;
				}

				result.Add(modifierId, state);
			}

			return result;
		}

		/// <summary>
		/// Stage 0 shows the upcoming active modifiers; later stages list only passed modifiers,
		/// all marked Passed.
		/// </summary>
		public static Dictionary<string, DuelClubModifierState> GetRelevantModifierState(this DuelClubMapData mapData, DuelClubGameModel model)
		{
			if (model.Stage == 0)
			{	// upcoming modifiers
				return mapData.GetActiveModifiersStates();
			}

			var result = new Dictionary<string, DuelClubModifierState>();
			foreach (var modifierId in mapData.passedModifiers.Values)
			{
				result.Add(modifierId, DuelClubModifierState.Passed);
			}

			return result;
		}
	}
}
