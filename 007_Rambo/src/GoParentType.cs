/*
 * Serializable pairing of a GoType with the Transform used as its parent.
 */
using System;
using UnityEngine;

namespace Rambo
{
    [Serializable]
    public class GoParentType
    {
        public GoType Type;
        public Transform Parent;
    }
}
