/*
 * Holds the Context used by clan headhunting server commands and exposes it to dynamic access:
 * __hx_setField and __hx_getField handle the context field by its hash and pass any other hash to
 * the base class.
 */
using System;

namespace evtedor.server
{
	public class ClanHeadhuntingServerCommands : haxe.lang.HxObject
	{
		/// <summary>
		/// This overload skips the constructor helper, so context stays null until it is set.
		/// </summary>
		public ClanHeadhuntingServerCommands(haxe.lang.EmptyObject empty)
		{
		}
		
		
		public ClanHeadhuntingServerCommands(evtedor.Context context)
		{
			unchecked
			{
				evtedor.server.ClanHeadhuntingServerCommands.__hx_ctor_rambo_server_ClanHeadhuntingServerCommands(this, context);
			}
		}
		
		
		/// <summary>
		/// Field setup lives in this static helper, which the public constructor calls.
		/// </summary>
		protected static void __hx_ctor_rambo_server_ClanHeadhuntingServerCommands(evtedor.server.ClanHeadhuntingServerCommands __hx_this, evtedor.Context context)
		{
			__hx_this.context = context;
		}
		
		
		public evtedor.Context context;
		
		public override object __hx_setField(string field, int hash, object value, bool handleProperties)
		{
			switch (hash)
			{
				case 427267567:
				{
					this.context = ((evtedor.Context) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
		}
		
		
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			switch (hash)
			{
				case 427267567:
				{
					return this.context;
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
		}
		
		
		/// <summary>
		/// This class's names are pushed before the base call, so the base class's names come after
		/// them in baseArr.
		/// </summary>
		public override void __hx_getFields(haxe.root.Array baseArr)
		{
			baseArr.push("context");
			baseArr.push("random");
			{
				base.__hx_getFields(baseArr);
			}
		}
		
	}
}
