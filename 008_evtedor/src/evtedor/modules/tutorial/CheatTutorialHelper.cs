/*
 * Holds a Context and a CommandsOverride for the tutorial cheat helper and exposes both through
 * the dynamic field API, with no other logic of its own.
 */
using System;

namespace evtedor.modules.tutorial {
	public class CheatTutorialHelper : haxe.lang.HxObject {
		/// <summary>
		/// Leaves context and commandsOverride null.
		/// </summary>
		public CheatTutorialHelper(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public CheatTutorialHelper(global::evtedor.Context context, global::evtedor.modules.tutorial.CommandsOverride commandsOverride) {
			global::evtedor.modules.tutorial.CheatTutorialHelper.__hx_ctor_rambo_modules_tutorial_CheatTutorialHelper(this, context, commandsOverride);
		}
		
		
		/// <summary>
		/// Stores both references as given, without null checks.
		/// </summary>
		protected static void __hx_ctor_rambo_modules_tutorial_CheatTutorialHelper(global::evtedor.modules.tutorial.CheatTutorialHelper __hx_this, global::evtedor.Context context, global::evtedor.modules.tutorial.CommandsOverride commandsOverride) {
			__hx_this.context = context;
			__hx_this.commandsOverride = commandsOverride;
		}
		
		
		public global::evtedor.Context context;
		
		public global::evtedor.modules.tutorial.CommandsOverride commandsOverride;
		
		/// <summary>
		/// Sets context or commandsOverride by field-name hash; other hashes go to the base class.
		/// </summary>
		public override object __hx_setField(string @field, int hash, object value, bool handleProperties) {
			unchecked {
				#pragma warning disable 164
				switch (hash) {
					case 49911604:
					{
						this.commandsOverride = ((global::evtedor.modules.tutorial.CommandsOverride) (value) );
						return value;
					}
					
					
					case 427267567:
					{
						this.context = ((global::evtedor.Context) (value) );
						return value;
					}
					
					
					default:
					{
						return base.__hx_setField(field, hash, value, handleProperties);
					}
					
				}
				#pragma warning restore 164
			}
		}
		
		
		/// <summary>
		/// Returns context or commandsOverride by field-name hash; other hashes go to the base
		/// class.
		/// </summary>
		public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				#pragma warning disable 164
				switch (hash) {
					case 49911604:
					{
						return this.commandsOverride;
					}
					
					
					case 427267567:
					{
						return this.context;
					}
					
					
					default:
					{
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
					}
					
				}
				#pragma warning restore 164
			}
		}
		
		
		/// <summary>
		/// Adds both field names ahead of the base class's names.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array<object> baseArr) {
			baseArr.push("commandsOverride");
			baseArr.push("context");
			{
				base.__hx_getFields(baseArr);
			}
		}
		
	}
}
