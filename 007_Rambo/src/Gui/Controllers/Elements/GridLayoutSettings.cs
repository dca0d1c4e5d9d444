/*
 * Holds grid layout values set in the inspector, and Apply copies them onto a GridLayoutGroup.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    [Serializable]
    public class GridLayoutSettings
    {
        [SerializeField]
        private Vector2 _cellSize;

        [SerializeField]
        private Vector2 _spacing;

        [SerializeField]
        private RectOffset _padding;

        /// <summary>
        /// Defaults to 1, so one row or column is used when it is left unset.
        /// </summary>
        [SerializeField]
        private int _constraintCount = 1;

        public void Apply(GridLayoutGroup layout)
        {
            layout.cellSize = _cellSize;
            layout.spacing = _spacing;
            layout.constraintCount = _constraintCount;
            layout.padding = _padding;
        }
    }
}
