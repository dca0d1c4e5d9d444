/*
 * Shows an enrage area and tints attacking units inside it with an extra material. Init sizes the
 * particles from the provider's range and sets the check period. Once started, a coroutine
 * rechecks after each period which attackers are within range and records this in a static map
 * shared by all enrage effects. A unit keeps the tint while at least one effect lists it, so
 * overlapping areas do not clear each other's tint.
 */
using UnityEngine;
using System.Collections;
using Rambo.Battle.Visualization;
using System.Collections.Generic;
using System.Linq;
using Elravan.Log;
using Rambo.Battle.View;

namespace Rambo.Battle.Fx
{
    public class BattleEnrageEffect : BattleTimeEffect
    {
        /// <summary>
        /// Shared by all instances: for each unit, the enrage effects currently covering it;
        /// emptied lists are pruned in RemoveFromAffectedKeys.
        /// </summary>
        static Dictionary<UnitView, List<BattleEnrageEffect>> _affectedUnits = new Dictionary<UnitView, List<BattleEnrageEffect>>();

        [SerializeField] private Material _enrageMaterial;
        [SerializeField] private GameObject _particlesObject;

        private Dictionary<int, UnitView> _units;
        private float _enragePeriod;
        private float _sqrSize;

        protected override string DefId {
            get { return "enrage"; }
        }

        /// <summary>
        /// Keeps only units with IsAttacker set, so other units are never checked or tinted here.
        /// </summary>
        public override void SetUnits(Dictionary<int, UnitView> units) {
            _units = new Dictionary<int, UnitView>();
            foreach (var unit in units) {
                if(unit.Value.IsAttacker) {
                    _units.Add(unit.Key, unit.Value);
                }
            }
        }

        public override void StartEffect() {
            base.StartEffect();

            transform.rotation = Quaternion.LookRotation(Vector3.left);
        }

        public override void Init(evtedor.battle.State state, haxe.root.Array args, evtedor.battle.IFxDataProvider fxDataProvider) {
            base.Init(state, args, fxDataProvider);

            // Example: a range of 250 gives size 2.5, used for the particle scale and, squared to
            // 6.25, for the distance test.
            var size = (float) fxDataProvider.getRealRange()/100;
            // Period divided by 1000 for WaitForSeconds; 500 becomes 0.5 seconds.
            _enragePeriod = fxDataProvider.getPeriod()/1000f;
            _sqrSize = size*size;

            SetEffectSize(size);
        }

        private void SetEffectSize(float size) {
            // Scales only x and z, so the area spreads on the ground while its height stays.
            _particlesObject.transform.localScale = new Vector3(size, 1, size);
        }

        protected override void OnEffectStarted() {
            base.OnEffectStarted();

            _particlesObject.SetActive(true);
            StartCoroutine(OnEnraging());
        }

        protected override void OnEffectStopped() {
            _particlesObject.SetActive(false);

            RemoveFromAffectedKeys();
            UpdateUnits();
        }

        private IEnumerator OnEnraging() {
            // Each pass waits one period, checks, then starts a fresh coroutine for the next pass.
            yield return new WaitForSeconds(_enragePeriod);
            CheckEffect();
            StartCoroutine(OnEnraging());
        }

        private void CheckEffect() {
            foreach (var unit in _units.Values) {
                if (unit == null || unit.gameObject == null) {
                    continue;
                }

                // Squared distances avoid a square root; a unit exactly on the edge counts as
                // inside.
                bool enrage = (unit.transform.position - transform.position).sqrMagnitude <= _sqrSize;
                if (_affectedUnits.ContainsKey(unit)) {
                    if (_affectedUnits[unit].Contains(this)) {
                        if (!enrage) {
                            _affectedUnits[unit].Remove(this);
                        }
                    } else {
                        if (enrage) {
                            _affectedUnits[unit].Add(this);
                        }
                    }
                } else {
                    if (enrage) {
                        _affectedUnits.Add(unit, new List<BattleEnrageEffect> {this});
                    }
                }
            }
            UpdateUnits();
        }

        private void UpdateUnits() {
            foreach (var unit in _units.Values) {
                if (unit != null && unit.gameObject != null) {
                    // The tint stays on if any enrage effect, not just this one, still covers the
                    // unit.
                    unit.UseExtraMaterial(_enrageMaterial, _affectedUnits.ContainsKey(unit) && _affectedUnits[unit].Count > 0);
                }
            }
        }

        private void RemoveFromAffectedKeys() {
            // Keys are copied first because entries are removed inside the loop.
            var keys = new UnitView[_affectedUnits.Keys.Count];
            _affectedUnits.Keys.CopyTo(keys, 0);

            foreach (UnitView key in keys) {
                if (!_affectedUnits.ContainsKey(key)) {
                    continue;
                }

                List<BattleEnrageEffect> fxInfo = _affectedUnits[key];
                if (fxInfo.Contains(this)) {
                    fxInfo.Remove(this);
                }

                if (fxInfo.Count == 0) {
                    _affectedUnits.Remove(key);
                }
            }
        }

        private void OnDestroy() {
            // Also runs on destruction, so a destroyed effect is not left in the shared map.
            RemoveFromAffectedKeys();
            _units = null;
        }
    }
}
