/*
 * Preview for a hero placement slot. It loads the hero's model at an effect point. While selected,
 * it shows the hero's range ring, highlights the map items the hero would boost from its current
 * position, and lists its defensive set bonuses in the menu. Deselecting removes the ring and
 * clears the highlighted items. Battle stats combine the hero's calculated stats with location,
 * perk, ability and damage-state factors. The loader is created on the first map object init, and
 * any pending load is stopped on dispose.
 */
using System.Collections.Generic;
using lanvetor.rambo.defData;
using lanvetor.rambo.client;
using Elravan.Locale;
using Rambo.Battle.Fx;
using Rambo.Battle.View;
using Rambo.Extension;
using Rambo.Fx;
using Rambo.Models;
using Rambo.Models.HeroEffectManager;
using Rambo.Models.HeroEffectManager.EffectSources;
using static Rambo.Models.HeroEffectManager.MapHeroEffectManager;
using Rambo.Services.ModelServices;
using Rambo.Views.Behaviours;
using Rambo.Views.Common;
using evtedor.battle;
using UnityEngine;


namespace Rambo.Views.Preview
{
    public class HeroPlacePreview : MapItemPreview<HeroPlaceModel>
    {
        private HeroLoader _loader;
        /// <summary>
        /// Ensures the hero model is requested only once, even if the map object is initialized
        /// again.
        /// </summary>
        private bool _inited;
        private bool _hasRangeEffect;

        public override void SwitchState(bool clear = false)
        {
            base.SwitchState(clear);

            // Recomputed on each state switch, so both creating and destroying the ring follow the
            // hero's current skills.
            _hasRangeEffect = _model.Hero.HasRangedSkillEffect();

            if (IsThisSelected)
            {
                if (_hasRangeEffect)
                {
                    CreateEffect(EffectType.DamageZone, OnRangeEffectCreated);
                }
                UpdateMovingEffects();
                UpdateBonusIcon();
            }
            else
            {
                if (_hasRangeEffect)
                {
                    DestroyEffect(EffectType.DamageZone);
                }
                // Boost highlighting is cleared for the whole map, not only this hero's items.
                DataCenter.MapView.ClearBoostedItems();
            }
        }

        private void OnRangeEffectCreated(GameObject effectObject)
        {
            var range = effectObject.GetComponent<CircleRange>();
            // The ring runs from zero out to the hero's effect radius.
            range.SetRange(0, _model.Hero.GetEffectRadius());
        }

        private void UpdateBonusIcon()
        {
            var abilityBonuses = new List<Behaviours.MapItemMenuLabels.EffectData>();
            var bonuses = _model.Hero.GetAbilitySetBonuses();
            foreach (var bonus in bonuses)
            {
                var abilitySetBonusDef 
                    = DataCenter.Defs.heroAbilitySetBonuses[bonus.id];
                // Only defense set bonuses reach the menu, each shown with its def's icon and
                // localized name.
                if (DefTools.IsDefense(abilitySetBonusDef))
                {
                    abilityBonuses.Add(new Behaviours.MapItemMenuLabels.EffectData
                    {
                        Icon = abilitySetBonusDef.icon,
                        Text = abilitySetBonusDef.name.Localize()
                    });
                }
            }
            _menuManager.SetEffectData(abilityBonuses);
        }

        private void UpdateMovingEffects()
        {
            // Affected items are computed for the preview's current cell, with its position
            // truncated to integers.
            var heroItems = DataCenter.MapModel.HeroEffectManager
                .GetAffectedItems(_model.Hero, (int)_curPos.x, (int)_curPos.y);

            DataCenter.MapView.SetBoostedItems(_model.HeroId, heroItems);
        }

        protected override void OnMapObjectInited()
        {
            base.OnMapObjectInited();

            if (!_inited && _mapObject != null)
            {
                _inited = true;

                if (_loader == null)
                {
                    _loader = new HeroLoader(DataCenter, transform.Find("EffectPoint"), false);
                }

                if (_model != null)
                {
                    _loader.LoadHero(_model.Hero.Data.defId);
                }
            }
        }

        protected override MapItemViewBattleStats GetObjectStats()
        {
            // Passes -1 when the hero has no expertise level.
            var expertisePath = _model.Hero.Data.expertiseLevel.HasValue ? _model.Hero.Data.expertiseLevel.Value : -1;
            var stats = DataCenter.HeroesModel.CalculateHeroStats(_model.Hero.Data.defId,
                _model.Hero.Data.level, _model.Hero.Data.fusionCounter, expertisePath);

            var locationModifier = DataCenter.MapModel.StatModifier;
            var abilityModifier = _model.Hero.GetAbilityStatModifier();

            // Every health term scales off location-adjusted base health. For example, base 1000
            // with a defender modifier of 1.2 gives 200 from perks.
            var baseHealth = stats.health * locationModifier.HealthModifier;
            var healthPerks = baseHealth * (DataCenter.Defs.commonVariables.defenderHeroHealthModifier - 1);
            var healthDamagePerks = baseHealth * _model.GetDefendHealthPerk();
            var healthAbilities = baseHealth * abilityModifier.HealthModifier;

            // Both the shown health and its bonus are scaled by the remaining health fraction, so
            // a hero at half health shows half of each.
            var baseHealthDamage = baseHealth * Model.DamageStateProxy.HealthPercent;
            var healthBonus = (healthPerks + healthDamagePerks + healthAbilities) * Model.DamageStateProxy.HealthPercent;

            // Damage ignores the damage state. DPS comes from the hero def and the
            // location-adjusted damage truncated to an integer, and the bonus adds the perk and
            // ability fractions of it.
            var baseDamage = DefTools.CalculateDPS(_model.Hero.Def, (int)(stats.damage * locationModifier.DamageModifier));
            var damgePerks = baseDamage * _model.GetDefendDamagePerk();
            var damageAbilities = baseDamage * abilityModifier.DamageModifier;
            var damageBonus = damgePerks + damageAbilities;

            var heroStats = new Dictionary<Behaviours.MapItemMenuLabels.StatKey, float>()
            {
                {Behaviours.MapItemMenuLabels.StatKey.Health, (float)baseHealthDamage},
                {Behaviours.MapItemMenuLabels.StatKey.HealthBonus, (float)healthBonus},
                {Behaviours.MapItemMenuLabels.StatKey.Damage, baseDamage},
                {Behaviours.MapItemMenuLabels.StatKey.DamageBonus, (float)damageBonus}
            };

            return new MapItemViewBattleStats
            {
                Stats = heroStats
            };
        }

        protected override string GetObjectLevelText()
        {
            if (_model != null)
            {
                return _model.GetObjectLevelText();
            }
            return base.GetObjectLevelText();
        }

        protected override void OnDispose()
        {
            // Stops any pending hero load before the base disposes the object.
            if (_loader != null)
            {
                _loader.StopLoadingHero();
            }
            _loader = null;

            base.OnDispose();
        }
    }
}
