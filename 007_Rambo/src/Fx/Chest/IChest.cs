/*
 * Chest animation view with numbered containers, an end event and a way to clear callbacks.
 */
using System;
using UnityEngine;

namespace Rambo.Fx.Chest
{
	public interface IChest
	{
		event Action AnimationEnded;

		RectTransform GetContainer(int i);
        void ClearCallbacks();
    }
}
