/*
 * Contract for a UI list item. It is initialised with shared logic, the GUI manager, a def id and
 * extra arguments, and exposes its RectTransform and LayoutElement for layout. Callers can dim it
 * and switch its button on or off.
 */
using UnityEngine;
using UnityEngine.UI;

using Rambo.Events;
using Rambo.Gui;
using Rambo.SharedLogic;

namespace Rambo.Gui.Controllers.Elements
{
	public interface IChestInfoItem
	{
        void Init(ISharedLogic sharedLogic, GuiManager guiManager, string defId, params object[] args);

        RectTransform Rect { get; }

        void Blackout(float blackout);

        void EnableButton(bool enable);

        LayoutElement LayoutElement { get; }
	}
}
