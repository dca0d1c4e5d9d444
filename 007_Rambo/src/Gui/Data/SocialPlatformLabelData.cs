/*
 * Inspector-set color and icon used to label one social platform.
 */
using System;
using Elravan.Social;
using UnityEngine;

namespace Rambo.Gui.Data
{
    [Serializable]
    public class SocialPlatformLabelData
    {
        public SocialPlatform Platform;
        public Color Color;
        public Sprite Icon;
    }
}
