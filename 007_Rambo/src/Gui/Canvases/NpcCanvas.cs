/*
 * Keeps a static list of enabled NpcCanvas components, adding each one on enable and removing it
 * on disable.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Canvases
{
    public class NpcCanvas : CanvasBase
    {
        private static readonly List<NpcCanvas> _instances = new List<NpcCanvas>();

        public static List<NpcCanvas> GetActiveInstances()
        {
            // Returns a copy, so callers may iterate while canvases enable or disable.
            return new List<NpcCanvas>(_instances);
        }

        private void OnEnable()
        {
            if (!_instances.Contains(this))
            {
                _instances.Add(this);
            }
        }

        private void OnDisable()
        {
            if (_instances.Contains(this))
            {
                _instances.Remove(this);
            }
        }
    }
}
