using System;
using Elravan.Locale;
using RSG;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Rendering;
using UnityEngine.UI;


namespace Rambo.Views.Behaviours
{
    /// <summary>
    /// Kinds of canvas buttons a map item menu can show; discounted variants sit next to their
    /// full-price button.
    /// </summary>
    public enum CanvasButtonType {
        Info,
        TimeSpeedUp,
        Upgrade,     
        Unblock,
        Research,
        ResearchDiscount,
        Lock,
        Profit,
        Repair,
        RepairDiscount,
        Buy,
        Buy2,
        Boost,
        Remove,
        Move,
        Unlock,
        Upgrading,
        Sell,
        Rotate,
        Speedup,
        Cancel,
        Done,
        SaleDiscount
    }
    
    [Serializable]
    public class CanvasSpriteEntry {
        public CanvasButtonType Type;
        public Sprite Sprite;
    }
}
