/*
 * Groups LocaleString keys by feature area as static readonly fields, so callers use a named field
 * instead of a literal key. Each entry stores only its key, and the translated text is looked up
 * whenever Value or a formatting method is used, so the locale current at that moment applies. The
 * two Dictionary fields map resource identifiers to these entries for code that holds only an
 * identifier string.
 */
using System.Collections.Generic;

namespace Rambo.Locales
{
	public static class LocaleDictionary
	{
		/// <summary>
		/// Keys for workshop screens: ability level-up and transform dialogs, bonus and hero
		/// prompts, availability warnings and storage-transfer messages.
		/// </summary>
		public static class WorkshopLocale
		{
			/// <summary>
			/// The unlock name and description are separate keys, read independently.
			/// </summary>
			public static readonly LocaleString NewAbilityLevelName = new LocaleString("upgrade_dialog_ability_level_unlock_name");
			public static readonly LocaleString NewAbilityLevelDesc = new LocaleString("upgrade_dialog_ability_level_unlock_desc");
			public static readonly LocaleString AbilitiesTabLockedWarning = new LocaleString("workshop_abilities_tab_locked_warning");

			public static readonly LocaleString AbilitiesLevelupMaxWarning =
				new LocaleString("workshop_abilities_levelup_max_warning");

			public static readonly LocaleString AbilitiesNotEenoughCardsWarning =
				new LocaleString("workshop_abilities_not_enough_cards_warning");

			public static readonly LocaleString AbilitiesTransformActionButton =
				new LocaleString("workshop_abilities_transform_action_button");

			public static readonly LocaleString AbilitiesNotEnoughMaterialsMessage =
				new LocaleString("workshop_abilities_not_enough_materials_message");

			public static readonly LocaleString AbilitiesTransformConfirmationTitle =
				new LocaleString("workshop_abilities_transform_confirmation_title");

			public static readonly LocaleString AbilitiesTransformConfirmationMessage =
				new LocaleString("workshop_abilities_transform_confirmation_message");

			public static readonly LocaleString AbilitiesLevelupConfirmationTitle =
				new LocaleString("workshop_abilities_levelup_confirmation_title");

			public static readonly LocaleString AbilitiesLevelupConfirmationMessage =
				new LocaleString("workshop_abilities_levelup_confirmation_message");

			public static readonly LocaleString AbilitiesLevelupLockedWarning =
				new LocaleString("workshop_abilities_levelup_locked_warning");
			public static readonly LocaleString AbilitiesLevelupActionButton =
				new LocaleString("workshop_abilities_levelup_action_button");

			public static readonly LocaleString AbilitiesBonusTab =
				new LocaleString("workshop_abilities_bonus_tab");

			public static readonly LocaleString WorkshopAbilitiesNotEnoughToFillWarning =
				new LocaleString("workshop_abilities_not_enough_to_fill_warning");

			public static readonly LocaleString BonusGotoUpgradeAbility = 
				new LocaleString("workshop_bonus_goto_upgrade_ability");

			public static readonly LocaleString BonusGotoShopForAbilities =
				new LocaleString("workshop_bonus_goto_shop_for_abilities");

			/// <summary>
			/// Singular and plural rank wording are two separate keys rather than one key used with
			/// GetPluralForm.
			/// </summary>
			public static readonly LocaleString BonusRanksSingle =
				new LocaleString("workshop_bonus_ranks_single");

			public static readonly LocaleString BonusRanksPlural =
				new LocaleString("workshop_bonus_ranks_plural");

			public static readonly LocaleString BonusGotoHeroes =
				new LocaleString("workshop_bonus_goto_heroes");

			public static readonly LocaleString BonusNoHeroes =
				new LocaleString("workshop_bonus_no_heroes");

			public static readonly LocaleString BonusHeroAbilitiesChangePrompt =
				new LocaleString("workshop_bonus_hero_abilities_change_prompt");

			public static readonly LocaleString BonusGotoShopForBonus =
				new LocaleString("workshop_bonus_goto_shop_for_bonus");

			/// <summary>
			/// Warnings for features available only during the periods named in each key.
			/// </summary>
			public static readonly LocaleString WorkshopUpgradeRequired =
				new LocaleString("workshop_upgrade_required");

			public static readonly LocaleString AvailableOnlyDuringClanWar =
				new LocaleString("workshop_available_only_during_clan_war");

			public static readonly LocaleString AvailableOnlyDuringClanHh =
				new LocaleString("workshop_available_only_during_clan_hh");

			public static readonly LocaleString AvailableOnlyDuringNightmareNpcChain =
				new LocaleString("workshop_available_only_during_nightmare_npc_chain");
			
			public static readonly LocaleString WorkshopWarningInProgress =
				new LocaleString("workshop_warning_in_progress");

			public static readonly LocaleString NotEnoughMaterial =
				new LocaleString("workshop_not_enough_material");

			/// <summary>
			/// Its key has a hero_ prefix rather than workshop_, though it sits in this group.
			/// </summary>
			public static readonly LocaleString AbilitiesChangesSaved =
				new LocaleString("hero_abilities_changes_saved");

			public static readonly LocaleString WorkshopAbilitiesRemove =
				new LocaleString("workshop_abilities_remove");

			public static readonly LocaleString WorkshopAbilitiesInsert =
				new LocaleString("workshop_abilities_insert");

			public static readonly LocaleString WorkshopAbilitiesNotEnoughSlotTypesTitle =
				new LocaleString("workshop_abilities_not_enough_slot_types_title");

			public static readonly LocaleString WorkshopAbilitiesNotEnoughSlotTypes =
				new LocaleString("workshop_abilities_not_enough_slot_types");

			/// <summary>
			/// Like the two storage-transfer keys below, its key has no workshop_ prefix.
			/// </summary>
			public static readonly LocaleString RankRangeFormat =
				new LocaleString("rank_range_format");
			
			public static readonly LocaleString AbilitiesTransferedIntoStorage =
				new LocaleString("abilities_transfered_into_storage");

			public static readonly LocaleString AbilitiesTransferedIntoHeroSlot =
				new LocaleString("abilities_transfered_into_hero_slot");
		}

		/// <summary>
		/// Tooltips for resource rows at the end of a battle, reachable only through Dictionary
		/// because the fields are private.
		/// </summary>
		public static class BattleEndTooltipsLibrary
		{
			/// <summary>
			/// These private fields must stay above Dictionary. Static field initializers run in
			/// textual order, and LocaleString is a struct, so an entry added before its field is
			/// set would hold a default value with a null key.
			/// </summary>
			private static readonly LocaleString _bucks = new LocaleString("bucks_end_dialog_tooltip");
			private static readonly LocaleString _wood = new LocaleString("wood_end_dialog_tooltip");
			private static readonly LocaleString _stone = new LocaleString("stone_end_dialog_tooltip");
			private static readonly LocaleString _iron = new LocaleString("iron_end_dialog_tooltip");
			private static readonly LocaleString _rating = new LocaleString("rating_tooltip_label");
			private static readonly LocaleString _product = new LocaleString("product_end_dialog_tooltip");
			private static readonly LocaleString _force = new LocaleString("force_end_dialog_tooltip");
			private static readonly LocaleString _loyality = new LocaleString("loyality_end_dialog_tooltip");
			private static readonly LocaleString _ammo = new LocaleString("ammo_end_dialog_tooltip");
			private static readonly LocaleString _jewel = new LocaleString("jewel_end_dialog_tooltip");
			private static readonly LocaleString _freespeedup = new LocaleString("free_speedup_end_dialog_tooltip");
			private static readonly LocaleString _clanChestPoints = new LocaleString("clan_chest_points_desc");
			private static readonly LocaleString _clanHeadhuntingPoints = new LocaleString("clan_headhunting_points_desc");

			/// <summary>
			/// Keyed by resource identifier. The indexer throws KeyNotFoundException for an
			/// identifier that is not listed, such as "timber", while TryGetValue returns false. A
			/// duplicate identifier here would throw during type initialization.
			/// </summary>
			public static readonly Dictionary<string, LocaleString> Dictionary = new Dictionary<string, LocaleString>
			{
				{"bucks", _bucks},
				{"wood", _wood},
				{"stone", _stone},
				{"iron", _iron},
				{"rating", _rating},
				{"product", _product},
				{"force", _force},
				{"loyality", _loyality},
				{"ammo", _ammo},
				{"jewel", _jewel},
				{"freespeedup", _freespeedup},
				{"clanChestPoints", _clanChestPoints},
				{"clanHeadhuntingPoints", _clanHeadhuntingPoints}
			};
		}

		/// <summary>
		/// Tooltip keys for the hero-selection counters: mine, squad, base and carrier.
		/// </summary>
		public static class HeroCountersLocale
		{
			public static readonly LocaleString HeroesSelectCounterTooltipMine =
				new LocaleString("heroes_select_counter_tooltip_mine");

			public static readonly LocaleString HeroesSelectCounterTooltipSquad =
				new LocaleString("heroes_select_counter_tooltip_squad");

			public static readonly LocaleString HeroesSelectCounterTooltipBase =
				new LocaleString("heroes_select_counter_tooltip_base");

			public static readonly LocaleString HeroesSelectCounterTooltipCarrier =
				new LocaleString("heroes_select_counter_tooltip_carrier");
		}
		
		/// <summary>
		/// Display names for resources, available both as public fields and through Dictionary.
		/// </summary>
		public static class ResourcesLocaleLibrary
		{
			/// <summary>
			/// Declared above Dictionary for the same textual initializer order that the tooltip
			/// library relies on.
			/// </summary>
			public static readonly LocaleString Wood = new LocaleString("wood");
			public static readonly LocaleString Stone = new LocaleString("stone");
			public static readonly LocaleString Real = new LocaleString("real");
			public static readonly LocaleString Iron = new LocaleString("iron");
			public static readonly LocaleString Time = new LocaleString("time");
			public static readonly LocaleString Product = new LocaleString("product");
			public static readonly LocaleString Bucks = new LocaleString("bucks");
			public static readonly LocaleString Timber = new LocaleString("timber");
			public static readonly LocaleString Bust = new LocaleString("bust");
			public static readonly LocaleString Loyalty = new LocaleString("loyalty");
			public static readonly LocaleString Force = new LocaleString("force");
			public static readonly LocaleString LotteryToken = new LocaleString("lotteryToken");
			public static readonly LocaleString Jewel = new LocaleString("jewel");
			public static readonly LocaleString Ammo = new LocaleString("ammo");
			public static readonly LocaleString Rating = new LocaleString("rating");

			/// <summary>
			/// Uses the same identifiers as the tooltip dictionary for the resources both share, so
			/// one identifier can fetch both a name and a tooltip. It also lists lotteryToken,
			/// bust, timber, real and time, but lacks freespeedup and the two clan-points entries.
			/// The identifier "loyality" maps to Loyalty, whose key is "loyalty".
			/// </summary>
			public static readonly Dictionary<string, LocaleString> Dictionary = new Dictionary<string, LocaleString>
			{
				{"bucks", Bucks},
				{"wood", Wood},
				{"stone", Stone},
				{"iron", Iron},
				{"rating", Rating},
				{"product", Product},
				{"force", Force},
				{"loyality", Loyalty},
				{"ammo", Ammo},
				{"jewel", Jewel},
				{"lotteryToken", LotteryToken},
				{"bust", Bust},
				{"timber", Timber},
				{"real", Real},
				{"time", Time}
			};
		}
	}
}
