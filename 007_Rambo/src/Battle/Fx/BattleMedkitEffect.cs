/*
 * Shows a medkit healing area and marks attacking units inside it with a heal material. Init
 * scales the area from the provider's range and stores the period. Once started, a coroutine
 * checks after each period which attackers stand within range and records this in a static map
 * shared by every medkit effect. A unit keeps the material while any medkit lists it, so one area
 * ending does not clear another's mark.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using Elravan.Log;
using Rambo.Battle.Visualization;
using Rambo.Battle.View;

namespace Rambo.Battle.Fx
{
    public class BattleMedkitEffect : BattleTimeEffect
    {
        /// <summary>
        /// Per unit, the medkit effects currently covering it; shared by all instances, with
        /// emptied lists pruned only in RemoveFromAffectedKeys.
        /// </summary>
        static Dictionary<UnitView, List<BattleMedkitEffect>> _affectedUnits = new Dictionary<UnitView, List<BattleMedkitEffect>>();

        [SerializeField] private Material _healMaterial;
        [SerializeField] private Transform _scaleTarget;

        private Dictionary<int, UnitView> _units;
        private float _healPeriod;
        private float _sqrSize;

        protected override string DefId {
            get { return "medkit"; }
        }

        /// <summary>
        /// Only attacker units are tracked, and the caller's dictionary is not kept.
        /// </summary>
        public override void SetUnits(Dictionary<int, UnitView> units) {
            _units = new Dictionary<int, UnitView>();

            foreach (var unit in units) {
                if(unit.Value.IsAttacker) {
                    _units.Add(unit.Key, unit.Value);
                }
            }
        }

        public override void Init(evtedor.battle.State state, haxe.root.Array args, evtedor.battle.IFxDataProvider fxDataProvider) {
            base.Init(state, args, fxDataProvider);

            // Example: a range of 400 gives size 4, used for the scale and, squared to 16, for the
            // distance test.
            var size = (float) fxDataProvider.getRealRange()/100;

            SetEffectSize(size);

            // Period divided by 1000 for WaitForSeconds; 1000 becomes one second.
            _healPeriod = fxDataProvider.getPeriod() / 1000f;
            _sqrSize = size*size;
        }

        private void SetEffectSize(float size) {
            // Scales x and y with z left at 1, so the orientation of _scaleTarget decides which
            // plane grows.
            _scaleTarget.localScale = new Vector3(size, size, 1);
        }

        protected override void OnEffectStarted() {
            base.OnEffectStarted();
            StartCoroutine(OnHealing());
        }

        protected override void OnEffectStopped() {
            RemoveFromAffectedKeys();
            UpdateUnits();
        }

        private IEnumerator OnHealing() {
            // Waits, checks, then starts a new coroutine for the next period.
            yield return new WaitForSeconds(_healPeriod);
            CheckHealEffect();
            StartCoroutine(OnHealing());
        }

        private void CheckHealEffect() {
            foreach (var unit in _units.Values) {
                if (unit == null || unit.gameObject == null) {
                    continue;
                }

                // Squared distances are compared; a unit exactly at the radius still counts.
                bool heal = (unit.transform.position - transform.position).sqrMagnitude <= _sqrSize;
                // This effect's entry changes only when the unit's in-range state differs from
                // what is recorded.
                if (_affectedUnits.ContainsKey(unit)) {
                    if (_affectedUnits[unit].Contains(this)) {
                        if (!heal) {
                            _affectedUnits[unit].Remove(this);
                        }
                    } else {
                        if (heal) {
                            _affectedUnits[unit].Add(this);
                        }
                    }
                } else {
                    if (heal) {
                        _affectedUnits.Add(unit, new List<BattleMedkitEffect> {this});
                    }
                }
            }
            UpdateUnits();
        }

        private void UpdateUnits() {
            foreach (var unit in _units.Values) {
                if (unit != null && unit.gameObject != null) {
                    // The material stays on while the unit's list holds any medkit.
                    unit.UseExtraMaterial(_healMaterial, _affectedUnits.ContainsKey(unit) && _affectedUnits[unit].Count > 0);
                }
            }
        }

        private void RemoveFromAffectedKeys() {
            // Keys are copied first because keys may be removed inside the loop.
            var keys = new UnitView[_affectedUnits.Keys.Count];
            _affectedUnits.Keys.CopyTo(keys, 0);

            foreach (UnitView key in keys) {
                if (!_affectedUnits.ContainsKey(key)) {
                    continue;
                }

                List<BattleMedkitEffect> fxInfo = _affectedUnits[key];
                if (fxInfo.Contains(this)) {
                    fxInfo.Remove(this);
                }

                if (fxInfo.Count == 0) {
                    _affectedUnits.Remove(key);
                }
            }
        }

        private void OnDestroy() {
            // Clears this effect from the shared map on destruction as well.
            RemoveFromAffectedKeys();
            _units = null;
        }
    }
}
