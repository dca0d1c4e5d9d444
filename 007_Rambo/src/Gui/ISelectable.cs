/*
 * Item with a settable Selected flag and a Select event carrying an ISelectable.
 */
using System;

namespace Rambo.Gui
{
    public interface ISelectable
    {
        event Action<ISelectable> Select;
        bool Selected { get; set; }
    }
}
