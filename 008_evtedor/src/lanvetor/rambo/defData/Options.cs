  /*
   * Reads a list of options with an optional integer offset and a required selection strategy. The
   * option list is built through the virtual _init_options, so a subclass can change how entries
   * are made.
   */
  using System;
using haxe.root;

namespace lanvetor.rambo.defData {
	public class Options {
		protected global::System.Nullable<int> _offset;
		
		protected lanvetor.rambo.defData.Option[] _options;
		
		protected lanvetor.rambo.defData.OptionSelectionStrategy _selectionStrategy;
		
		
		public Options(object value ) {
			if (global::haxe.root.Reflect.hasField(value, "offset")) {
				// Nullable, so an absent offset stays null rather than 0.
				this._offset = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "offset", 1614780307, true));
			}
			
			// Called from the constructor, so an override runs before a subclass's own constructor
			// body and must not rely on fields that body sets.
			this._options = this._init_options(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(value, "options", 1610494814, true)) ));
			this._selectionStrategy = new lanvetor.rambo.defData.OptionSelectionStrategy(global::haxe.lang.Runtime.getField(value, "selectionStrategy", 1410996447, true));
		}
		
		
		public lanvetor.rambo.defData.OptionSelectionStrategy selectionStrategy {
			get { return this._get_selectionStrategy(); }
		}
		
		
		public lanvetor.rambo.defData.Option[] options {
			get { return this._get_options(); }
		}
		
		
		public global::System.Nullable<int> offset {
			get { return this._get_offset(); }
		}
		
		
		protected global::System.Nullable<int> _get_offset() {
			return this._offset;
		}
		
		
		protected lanvetor.rambo.defData.Option[] _get_options() {
			return this._options;
		}
		
		
		protected virtual lanvetor.rambo.defData.Option[] _init_options ( object value ) {
			global::haxe.root.Array optionsArray = ((global::haxe.root.Array) (value) );
			int count = optionsArray.length;
			global::lanvetor.rambo.defData.Option[] result = new global::lanvetor.rambo.defData.Option[count];
			// Back-to-front fill keeps source order: three entries give indexes 2, 1, then 0.
			while (count-- > 0) {
				result[count] = new global::lanvetor.rambo.defData.Option(optionsArray.__get(count));
			}
			return result;
		}
		
		
		protected lanvetor.rambo.defData.OptionSelectionStrategy _get_selectionStrategy() {
			return this._selectionStrategy;
		}
		
		
	}
}
