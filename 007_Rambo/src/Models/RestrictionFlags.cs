/*
 * Combinable restriction bit flags: None is 0 and each other value is a distinct power of two.
 */
using System;

namespace Rambo.Models {
	[Flags]
	public enum RestrictionFlags {
		None = 0, 
		PlayerLevel = 1,
		OpenCell = 2,
		CaptureCell = 8,
		BuildingsLevel = 4,
	    ClanLevel = 16
	}
}
