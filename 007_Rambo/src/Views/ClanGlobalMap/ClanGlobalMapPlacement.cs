/*
 * Collects a clan's item slots from its direct children on Awake, leaving out the main item slot.
 * The slots are sorted nearest first by distance to the main slot, so callers filling
 * ItemPositions in order place items outward from the main item. Clear empties the main slot and
 * every other slot.
 */
using System.Collections.Generic;
using UnityEngine;

using Elravan.Log;

namespace Rambo.Views.ClanGlobalMap
{
    public class ClanGlobalMapPlacement : MonoBehaviour
    {
        [SerializeField]
        private Transform _mainItemPosition;

        public Transform MainItemPosition
        {
            get { return _mainItemPosition; }
        }

        // items sorted by distance to mainItemPosition
        public Transform[] ItemPositions { get; private set; }

        #region MonoBehaviour

        private void Awake()
        {
            var list = new List<Transform>();
            for (int i = 0; i < transform.childCount; i++) {
                var childTransform = transform.GetChild(i);
                // The main slot is a child too, so it is excluded to keep it out of ItemPositions.
                if (childTransform != _mainItemPosition) {
                    list.Add(childTransform);
                }
            }

            // Nearest first; slots at equal distance have no fixed order among them.
            list.Sort(CompareItemPositions);
            ItemPositions = list.ToArray();
        }

        #endregion
  
        private int CompareItemPositions(Transform position1, Transform position2)
        {
            // Squared distances keep the same order as real distances without a square root.
            float distance1 = (position1.position - _mainItemPosition.position).sqrMagnitude;
            float distance2 = (position2.position - _mainItemPosition.position).sqrMagnitude;
            return distance1.CompareTo(distance2);
        }

        public void Clear()
        {
            // Every child of the main slot is removed, then every child of each ordinary slot.
            _mainItemPosition.RemoveAllChildren(go => true);

            foreach (var t in ItemPositions) {
                t.RemoveAllChildren(go => true);
            }
        }
    }
}
