/*
 * Serializable setup entry that binds an animation type to a clip name and an optional sound, with
 * flags for looping that sound and for dropping the entry in preview mode.
 */
using System;

using UnityEngine;

namespace Rambo.Battle.Visualization
{
    [Serializable]
    public class SkinMeshAnimation
    {
        [SerializeField, HideInInspector]
        bool _foldout = false;
        
        public AnimationType AnimationType;
        public string ClipName = string.Empty;
        public string Sound = string.Empty;
        public bool LoopSound;
        public bool BlockInPreview;
    }
}
