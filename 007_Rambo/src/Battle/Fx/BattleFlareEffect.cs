/*
 * Places a flare sized to a map item found at its position. Init reads a subject id and a
 * target-cell flag from args, finds a live item whose footprint holds the position and enables
 * that size variant of _effects. The flare then moves onto the cell, centred on that item, or
 * attaches to the subject unit. Update feeds Progress to the active variant's shader, and stopping
 * restores the parent.
 */
using System;
using System.Collections.Generic;
using evtedor.battle;
using Rambo.Battle.View;
using Elravan.Log;
using Elravan.Common.Resources;
using Elravan.Rambo.Resources;
using Elravan.Resources;
using UnityEngine.UI;
using UnityEngine;
using haxe.root;

namespace Rambo.Battle.Fx
{
    public class BattleFlareEffect : BattleTimeEffect
    {
        private const int _zDepthAlwaysTopLOD = 100; //LOD трюк, чтобы эффект отображался поверх юнитов (включая стелсы), но не видно было через препятствия. В общей решении эффектов трогать не следует.

        [SerializeField]
        private Shader _zTestShader;

        [SerializeField]
        private BattleProgressEffect[] _effects;

        private Dictionary<int, MapItem> _mapItems;
        private Dictionary<int, UnitView> _defenders;
        /// <summary>
        /// Size is 1-based; index _size - 1 picks the active entry in _effects.
        /// </summary>
        private int _size = 1;
        private Transform _defaultParent;

        private void Awake()
        {
            _zTestShader.maximumLOD = _zDepthAlwaysTopLOD;
        }

        protected override string DefId
        {
            get { return "flare"; }
        }

        public override void SetMapItems(Dictionary<int, MapItem> mapItems) {
            _mapItems = mapItems;
        }

        public override void SetUnits(Dictionary<int, UnitView> units)
        {
            _defenders = units;
        }

        public override void Init(State state, haxe.root.Array args, IFxDataProvider fxDataProvider)
        {
            base.Init(state, args, fxDataProvider);

            // Defaults apply only when an argument is absent; a present but unparsable value gives
            // 0 or false, because TryParse overwrites its out variable.
            int subject = -1;
            bool isTargetCell = true;
            if(args != null && args.length > 0) {
                int.TryParse(args[0].ToString(), out subject);
            }
            if(args != null && args.length > 1) {
                bool.TryParse(args[1].ToString(), out isTargetCell);
            }
            Vector3 position = transform.position;
            int size = 1;

            foreach(var pair in _mapItems) {
                if(pair.Value == null || pair.Value.Health <= 0f) {
                    continue;
                }

                Vector3 mapItemPos = pair.Value.transform.localPosition;
                if(pair.Value.Definition == null) {
                    // An item without a definition ends the search, leaving size 1 and the
                    // original position.
                    break;
                }

                int mapItemSize = pair.Value.Definition.getRealSize();

                // Inclusive bounds from the item's corner: an item at (4, 0, 6) with size 2 covers
                // x 4 to 6 and z 6 to 8, and the flare is centred at (5, 0, 7).
                if(position.x >= mapItemPos.x && position.z >= mapItemPos.z && position.x <= mapItemPos.x + mapItemSize && position.z <= mapItemPos.z + mapItemSize) {
                    size = mapItemSize;
                    position = mapItemPos + new Vector3(size/2f, 0, size/2f);
                    break;
                }
            }

            // Size stays 1 when no item contains the position.
            SetSize(size);

            // Saved so SetDefaultParent can undo the reparenting done by AttachMarker.
            _defaultParent = transform.parent;

            if(isTargetCell) {
                transform.position = position;
            } else if(_defenders.ContainsKey(subject)) {
                var subjectObject = _defenders[subject];
                if(subjectObject != null) {
                    subjectObject.AttachMarker(this);
                }
            }
        }

        private void SetSize(int size)
        {
            if (size <= 0)
            {
                throw new IndexOutOfRangeException("size <= 0");
            }

            if (size > _effects.Length)
            {
                // Example: size 4 with three variants logs this warning and uses the third.
                Tracer.LogWarning("No such size found for effect: " + size + ", using the largest one");
                size = _effects.Length;
            }

            _size = size;

            for (int i = 0; i < _effects.Length; i++)
            {
                _effects[i].gameObject.SetActive(i == size - 1);
            }
        }

        protected override void OnEffectStopped () {
            SetDefaultParent();
        }

        protected override void OnEffectStarted () {
            PlaySound(SoundType.StartAfferDelay);
        }

        public void SetDefaultParent() {
            if(transform.parent != _defaultParent) {
                transform.SetParent(_defaultParent);
            }
            // Also resets world rotation, clearing any rotation picked up while attached.
            transform.eulerAngles = Vector3.zero;
        }

        protected override void Update () {
            float progress = Progress;
            if (progress > 0f) {
                // Shader progress runs opposite to Progress: 0.25 sends 0.75; nothing is sent
                // while Progress is 0 or below.
                _effects[_size - 1].SetProgress(1f - progress);
            }
        }
    }
}
