/*
 * Sets up a popup instance from its follow point, top and bottom anchors, and buttons mapped to
 * actions. The optional timer end defaults to 0, and a flag tells whether the popup is ready to be
 * created.
 */
using UnityEngine;
using Elravan.Common;
using Elravan.Gui;
using System.Collections.Generic;
using Rambo.Views.Behaviours;
using UnityEngine.Events;

namespace Rambo.GlobalMap
{
    public interface IPopupInitializer
    {
        string PrefabId {get;}

        void Init(
            GameObject popupObject,
            Vector3 followPoint,
            Vector3 topAnchor,
            Vector3 bottomAnchor,
            Dictionary<CanvasButtonType, UnityAction> entries,
            double timerEnd = 0d);
        bool IsReadyToBeCreated { get; }
        
    }
}
