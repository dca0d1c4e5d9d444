/*
 * Item in a chest info list, set up from shared logic, the GUI manager and its item data. It
 * exposes its rect and layout element, takes a blackout level and can turn its button on or off.
 */
using Elravan.Common;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.ChestInfo;

	public interface IChestInfoItem 
	{
		void Init(ISharedLogic sharedLogic, IGuiManager guiManager, ChestItemData item);
		RectTransform Rect { get; }
		void Blackout(float blackout);
		void EnableButton(bool enable);
        LayoutElement LayoutElement { get; }
    }
