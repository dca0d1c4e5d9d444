/*
 * Holds seven string constants used as keys for battle-end dialog texts. Each constant's value is
 * the constant's own name in lower case.
 */
namespace Rambo.Locales
{
	public class BattleEndDialogLocaleKeys : LocaleKeysBase
	{
		public const string Battle_end_button = "battle_end_button";
		public const string Battle_end_title_neutral = "battle_end_title_neutral";
		public const string Battle_end_title_win = "battle_end_title_win";
		public const string Clan_battle_end_multiplier_max = "clan_battle_end_multiplier_max";
		public const string Clan_battle_end_defeat = "clan_battle_end_defeat";
		public const string Battle_end_title_lose = "battle_end_title_lose";
		public const string Duel_club_self_defeat = "duel_club_self_defeat";
	}
}
