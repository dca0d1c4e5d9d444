/*
 * Collects the first-day item slots from this object's direct children on Awake and orders them
 * right to left by world x, so index 0 is the rightmost slot. Clear empties every slot.
 */
using System.Collections.Generic;
using UnityEngine;

using Elravan.Log;

namespace Rambo.Views.ClanGlobalMap
{
    public class ClanGlobalMapFirstDayPlacement : MonoBehaviour
    {
        public List<Transform> ItemPositions { get; private set; }

        #region MonoBehaviour

        void Awake()
        {
            ItemPositions = new List<Transform>(transform.childCount);
            for (int i = 0; i < transform.childCount; i++) {
                ItemPositions.Add(transform.GetChild(i));
            }

            // A descending comparison: slots at x 5, 2 and 8 end up in the order 8, 5, 2.
            ItemPositions.Sort((a, b) => b.position.x.CompareTo(a.position.x));
        }

        #endregion

        public void Clear()
        {
            foreach (var t in ItemPositions) {
                // The predicate accepts every child, so each slot is emptied completely.
                t.RemoveAllChildren(go => true);
            }
        }
    }
}
