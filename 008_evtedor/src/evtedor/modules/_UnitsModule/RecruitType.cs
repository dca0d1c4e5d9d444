/*
 * Defines RecruitType, a three-case enum on haxe.lang.Enum with the cases New, Refill and Change.
 * Each case is a sealed subclass that passes its index, 0, 1 or 2, to the base constructor and
 * returns its name from getTag. None of the cases carries data, so each one is exposed as a single
 * shared static readonly instance.
 */
using System;

using global::System.Collections.Generic;

namespace evtedor.modules._UnitsModule
{
	public class RecruitType : global::haxe.lang.Enum
	{
		
		protected RecruitType(int index) : base(index)
		{
		}
		
		public static readonly RecruitType New = new RecruitType_New();
		
		public static readonly RecruitType Refill = new RecruitType_Refill();
		
		public static readonly RecruitType Change = new RecruitType_Change();
		
		/// <summary>
		/// A case's position in this array equals the index its subclass passes to base.
		/// </summary>
		protected static new readonly string[] __hx_constructs = new string[]{"New", "Refill", "Change"};
		
	}
	
	public sealed class RecruitType_New : RecruitType
	{
		public RecruitType_New() : base(0)
		{
		}
		
		
		public override string getTag()
		{
			return "New";
		}
		
		
	}
	
}

namespace evtedor.modules._UnitsModule
{
	public sealed class RecruitType_Refill : RecruitType
	{
		public RecruitType_Refill() : base(1)
		{
		}
		
		
		public override string getTag()
		{
			return "Refill";
		}
		
		
	}
	
}

namespace evtedor.modules._UnitsModule
{
	public sealed class RecruitType_Change : RecruitType
	{
		public RecruitType_Change() : base(2)
		{
		}
		
		
		public override string getTag()
		{
			return "Change";
		}
		
		
	}
}
