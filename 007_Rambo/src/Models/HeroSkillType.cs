/*
 * Maps a skill id to one of four private subtypes, each giving the fixed colour used for that
 * skill's text, so callers only ever see the abstract type and its TextColor.
 */
using System;
using UnityEngine;

namespace Rambo.Models
{
	public abstract class HeroSkillType
	{
		private class AttackHeroSkillType : HeroSkillType
		{
			public override UnityEngine.Color TextColor
			{
				get { return new UnityEngine.Color(0.6f, 0.3f, 0.3f); }
			}
		}

		private class DefenseHeroSkillType : HeroSkillType
		{
			public override UnityEngine.Color TextColor
			{
				get { return new UnityEngine.Color(0.4f, 0.55f, 0.6f); }
			}
		}

		private class ClanHeroSkillType : HeroSkillType
		{
			public override UnityEngine.Color TextColor
			{
				get { return new UnityEngine.Color(0.2f, 0.5f, 0f); }
			}
		}

		private class TrainerHeroSkillType : HeroSkillType
		{
			public override UnityEngine.Color TextColor
			{
				get { return new UnityEngine.Color(0.3f, 0.6f, 0.3f); }
			}
		}

		/// <summary>
		/// Matching is exact and case-sensitive, so "Attack" or a null id falls through to the
		/// exception; each call builds a new instance.
		/// </summary>
		public static HeroSkillType Create(string skillId)
		{
			switch (skillId) {
			case "attack":
				return new AttackHeroSkillType();
			case "defense":
				return new DefenseHeroSkillType();
			case "clan":
				return new ClanHeroSkillType();
			case "trainer":
				return new TrainerHeroSkillType();
			}

			throw new Exception("Unknown type of skill: " + skillId);
		}

		/// <summary>
		/// Three-component Unity colours get alpha 1, so every skill text colour is opaque.
		/// </summary>
		public abstract UnityEngine.Color TextColor { get; }
	}
}
