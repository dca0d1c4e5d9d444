/*
 * Classifies a display mode, either held in a DisplayVO or given on its own, as dialog, screen,
 * component or persistent, and checks whether it carries the out-of-stack flag. A generic helper
 * returns the element with the smallest key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Gui;

namespace Rambo.Gui
{
    public static class GuiExtensions
    {
        public static bool IsDialog(this DisplayVO vo)
        {
            // Both dialog variants count as a dialog. The comparisons are exact equality, so a
            // mode that also carries other flag bits does not match.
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

        public static bool IsOutOfGuiStack(this DisplayMode mode)
        {
            // Bit test, so this is true whenever the flag is set, whatever other bits the mode
            // has.
            return (mode & DisplayMode.OutOfGuiStack) != 0;
        }

        /// <summary>
        /// The element whose key is smallest; the first one on a tie. An empty sequence throws.
        /// </summary>
        public static T SelectMinArg<T, TKey>(this IEnumerable<T> source, Func<T, TKey> keySelector) where TKey : IComparable<TKey>
        {
            // OrderBy is a stable sort, which keeps the first element on a tie. It sorts the whole
            // sequence, with the default comparer for TKey, before taking the head.
            return source.OrderBy(keySelector).First();
        }
    }
}
