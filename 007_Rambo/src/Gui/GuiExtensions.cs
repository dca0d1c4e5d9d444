using System;
using System.Collections;
using System.Collections.Generic;
using Elravan.Gui;
using UnityEngine;

namespace Rambo.Gui
{
    public static class GuiExtensions
    {
        public static bool IsDialog(this DisplayVO vo)
        {
            // Both dialog modes count as dialogs: one adds a dialog in front, the other closes the
            // rest.
            return vo.DisplayMode == DisplayMode.DialogAddFront || vo.DisplayMode == DisplayMode.DialogCloseOthers;
        }

        public static bool IsScreen(this DisplayVO vo)
        {
            return vo.DisplayMode == DisplayMode.Screen;
        }

        public static bool IsComponent(this DisplayVO vo)
        {
            return vo.DisplayMode == DisplayMode.Component;
        }

        public static bool IsPersistent(this DisplayVO vo)
        {
            return vo.DisplayMode == DisplayMode.Persistent;
        }


        public static bool IsDialog(this DisplayMode mode)
        {
            return mode == DisplayMode.DialogAddFront || mode == DisplayMode.DialogCloseOthers;
        }

        public static bool IsScreen(this DisplayMode mode)
        {
            return mode == DisplayMode.Screen;
        }

        public static bool IsComponent(this DisplayMode mode)
        {
            return mode == DisplayMode.Component;
        }

        public static bool IsPersistent(this DisplayMode mode)
        {
            return mode == DisplayMode.Persistent;
        }

        /// <summary>
        /// Bit test, so DisplayMode is used as flags here; any mode that carries the OutOfGuiStack
        /// bit matches, even combined with other bits.
        /// </summary>
        public static bool IsOutOfGuiStack(this DisplayMode mode)
        {
            // Exact equality checks above would not match combined values, unlike this one.
            return (mode & DisplayMode.OutOfGuiStack) != 0;
        }

        /// <summary>
        /// Runs the action on the next frame, as a coroutine of the behaviour: views use it to
        /// change lists and tooltips after the layout of this frame is done.
        /// </summary>
        public static void WaitNextFrame(this MonoBehaviour behaviour, Action action)
        {
            behaviour.StartCoroutine(NextFrame(action));
        }

        private static IEnumerator NextFrame(Action action)
        {
            yield return null;
            action();
        }

        /// <summary>
        /// The element whose key is smallest; the first one on a tie. An empty sequence throws.
        /// </summary>
        public static T SelectMinArg<T, TKey>(this IEnumerable<T> source, Func<T, TKey> keySelector) where TKey : IComparable<TKey>
        {
            using (var e = source.GetEnumerator())
            {
                if (!e.MoveNext())
                    throw new InvalidOperationException("Sequence contains no elements");

                T min = e.Current;
                TKey minKey = keySelector(min);
                while (e.MoveNext())
                {
                    TKey key = keySelector(e.Current);
                    if (key.CompareTo(minKey) < 0)
                    {
                        min = e.Current;
                        minKey = key;
                    }
                }

                return min;
            }
        }
    }
}
