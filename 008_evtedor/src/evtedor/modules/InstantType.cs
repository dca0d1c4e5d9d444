/*
 * Defines InstantType, a four-case enum built on haxe.lang.Enum with the cases None, ForReal,
 * ForAd and Free. Each case is a sealed subclass that passes its fixed index, 0 to 3, to the base
 * constructor and returns its name from getTag. None of the cases carries data, so each one is
 * exposed as a single shared static readonly instance.
 */
using System;

using global::System.Collections.Generic;

namespace evtedor.modules
{
	public class InstantType : global::haxe.lang.Enum
	{
		
		protected InstantType(int index) : base(index)
		{
		}
		
		public static readonly InstantType None = new InstantType_None();
		
		public static readonly InstantType ForReal = new InstantType_ForReal();
		
		public static readonly InstantType ForAd = new InstantType_ForAd();
		
		public static readonly InstantType Free = new InstantType_Free();
		
		/// <summary>
		/// Case names are listed by index, so position 0 is None and position 3 is Free, matching
		/// the index each subclass passes to base and the string its getTag returns.
		/// </summary>
		protected static new readonly string[] __hx_constructs = new string[]{"None", "ForReal", "ForAd", "Free"};
		
	}
	
}

namespace evtedor.modules
{
	public sealed class InstantType_None : InstantType
	{
		public InstantType_None() : base(0)
		{
		}
		
		
		public override string getTag()
		{
			return "None";
		}
		
		
	}
	
}

namespace evtedor.modules
{
	public sealed class InstantType_ForReal : InstantType
	{
		public InstantType_ForReal() : base(1)
		{
		}
		
		
		public override string getTag()
		{
			return "ForReal";
		}
		
		
	}
	
}

namespace evtedor.modules
{
	public sealed class InstantType_ForAd : InstantType
	{
		public InstantType_ForAd() : base(2)
		{
		}
		
		
		public override string getTag()
		{
			return "ForAd";
		}
		
		
	}
	
}

namespace evtedor.modules
{
	public sealed class InstantType_Free : InstantType
	{
		public InstantType_Free() : base(3)
		{
		}
		
		
		public override string getTag()
		{
			return "Free";
		}
		
		
	}
}
