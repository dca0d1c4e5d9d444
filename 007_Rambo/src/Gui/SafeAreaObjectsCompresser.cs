/*
 * Once at Start, and only on devices with a safe area, extends the chosen edge of each listed
 * RectTransform outward by the matching safe-area offset.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Rambo.Gui
{
    public class SafeAreaObjectsCompresser : MonoBehaviour
    {
        [SerializeField]
        private SafeAreaObjectsCompresser.StretchDirection _stretchDirection;

        [SerializeField]
        private RectTransform[] _objects;

        private enum StretchDirection
        {
            Right,
            Left,
            Down,
            Up,
        }

        private void Start()
        {
            if (DeviceSafeAreaProvider.IsSafeArea() && _objects != null)
            {
                foreach (var rect in _objects)
                {
                    // Null entries in the array are skipped.
                    if (rect == null)
                    {
                        continue;
                    }
                    var offset = DeviceSafeAreaProvider.SafeAreaOffsets;
                    switch (_stretchDirection)
                    {
                    case SafeAreaObjectsCompresser.StretchDirection.Right:
                        // The edge offset is replaced, not added to: with offset.z = 40, the right
                        // edge sits 40 units past its anchor whatever its earlier value.
                        rect.offsetMax = new Vector2(offset.z, rect.offsetMax.y);
                        break;
                    case SafeAreaObjectsCompresser.StretchDirection.Left:
                        // A negative x on offsetMin moves the left edge offset.x units to the left
                        // of its anchor.
                        rect.offsetMin = new Vector2(-offset.x, rect.offsetMin.y);
                        break;
                    case SafeAreaObjectsCompresser.StretchDirection.Down:
                        // Likewise, the bottom edge moves offset.w units below its anchor,
                        // replacing its earlier offset.
                        rect.offsetMin = new Vector2(rect.offsetMin.x, -offset.w);
                        break;
                    }
                }
            }
        }
    }
}
