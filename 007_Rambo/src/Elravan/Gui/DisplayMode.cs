using UnityEngine;
using System;

namespace Elravan.Gui {
	/// <summary>
	/// Each mode is its own bit; bit 4 is left unused between DialogCloseOthers and Component.
	/// </summary>
	[Flags]
	public enum DisplayMode {
		Persistent			= 1 << 0,
		Screen				= 1 << 1,
		DialogAddFront		= 1 << 2,
		DialogCloseOthers	= 1 << 3,
		Component			= 1 << 5,
		Tooltip				= 1 << 6,

		/// <summary>
		/// A mode that overlaps this mask (Component = 32, Tooltip = 64, combined 96) counts as out
		/// of the GUI stack.
		/// </summary>
		OutOfGuiStack		= Component | Tooltip,

		/// <summary>
		/// The names callers use for the persistent top bar, the screens (pages) and the
		/// dialogs added in front.
		/// </summary>
		TopBar				= Persistent,
		Page				= Screen,
		AdditionalSplashFront	= DialogAddFront,

		/// <summary>
		/// All sets every bit except the sign bit, so it matches any mode defined here.
		/// </summary>
		All					= 0x7fffffff
	}
}
