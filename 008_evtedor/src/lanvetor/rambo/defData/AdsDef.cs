/*
 * Reads advertising settings out of a dynamic Haxe object once, in the constructor, and exposes
 * them through read-only properties. The content options become an array of AdContentOptionDef and
 * the idfa entry an IdfaDefs, each built from its own sub-object. Two key/value objects, the
 * speed-up table and the providers, are copied into typed dictionaries. Every property returns its
 * stored field through a protected _get_ method, so callers receive the same array or dictionary
 * instance the constructor built, and changes they make to it are seen by every other reader.
 */
using System;
using System.Collections.Generic;
using haxe.lang;
namespace lanvetor.rambo.defData {
	public class AdsDef {

		public AdsDef(object value) {
			// adContentOptions, idfa, maxAdLength and providers are read without a presence check;
			// only itemSpeedUpTable is guarded by hasField.
			global::haxe.root.Array<object> optionsSource = ((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(value, "adContentOptions", 464414568, true)) );
			 int optionCount = optionsSource.length;
			global::lanvetor.rambo.defData.AdContentOptionDef[] options = new global::lanvetor.rambo.defData.AdContentOptionDef[optionCount];
			// Post-decrement walk from the end. For a source of length 3 the test sees 3, 2 and 1,
			// and the body runs with indices 2, 1 and 0. Each option therefore lands at its source
			// index and order is preserved. An empty source gives an empty array.
			while (((optionCount)-- > 0)) {
				options[optionCount] = new global::lanvetor.rambo.defData.AdContentOptionDef(optionsSource.__get(optionCount));
			}
			this._adContentOptions = options;
			this._idfa = new global::lanvetor.rambo.defData.IdfaDefs(global::haxe.lang.Runtime.getField(value, "idfa", 1169400278, true));
			// When the key is absent, _itemSpeedUpTable is left null rather than empty, so readers
			// must handle null.
			if (global::haxe.root.Reflect.hasField(value, "itemSpeedUpTable")) {
				object speedUpSource = global::haxe.lang.Runtime.getField(value, "itemSpeedUpTable", 192567455, true);
				global::System.Collections.Generic.Dictionary<int, double> speedUpTable = new global::System.Collections.Generic.Dictionary<int, double>();
				 int speedUpIndex = 0;
				 global::haxe.root.Array speedUpKeys = global::haxe.root.Reflect.fields(speedUpSource);
				while (( speedUpIndex < speedUpKeys.length )) {
					 string key = global::haxe.lang.Runtime.toString(speedUpKeys.__get(speedUpIndex));
					speedUpIndex = (speedUpIndex + 1);
					// Field names are parsed as integers for the keys, and values are converted to
					// double. Dictionary.Add throws on a repeated key, so names such as "1" and
					// "01" that parse to the same number make the constructor fail.
					speedUpTable.Add(global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(key)), global::haxe.lang.Runtime.toDouble(global::haxe.root.Reflect.field(speedUpSource, key)));
				}
				this._itemSpeedUpTable = speedUpTable;
			}
			this._maxAdLength = global::haxe.lang.Runtime.getField_f(value, "maxAdLength", 870429933, true);
			object providersSource = global::haxe.lang.Runtime.getField(value, "providers", 796465698, true);
			global::System.Collections.Generic.Dictionary<string, bool> providerMap = new global::System.Collections.Generic.Dictionary<string, bool>();
			 int providerIndex = 0;
			 global::haxe.root.Array providerKeys = global::haxe.root.Reflect.fields(providersSource);
			while (( providerIndex < providerKeys.length )) {
				 string providerKey = global::haxe.lang.Runtime.toString(providerKeys.__get(providerIndex));
				providerIndex = (providerIndex + 1);
				// Each provider name is kept as a string key, with its value converted to bool.
				providerMap.Add(providerKey, global::haxe.lang.Runtime.toBool(global::haxe.root.Reflect.field(providersSource, providerKey)));
			}
			this._providers = providerMap;
		}
		
		protected global::lanvetor.rambo.defData.AdContentOptionDef[] _adContentOptions;
		
		public global::lanvetor.rambo.defData.AdContentOptionDef[] adContentOptions { get {
			return this._get_adContentOptions();
		} }
		
		protected global::lanvetor.rambo.defData.AdContentOptionDef[] _get_adContentOptions() {
			return this._adContentOptions;
		}
		
		
		protected global::lanvetor.rambo.defData.IdfaDefs _idfa;
		
		public global::lanvetor.rambo.defData.IdfaDefs idfa { get {
			return this._get_idfa();
		} }
		
		protected global::lanvetor.rambo.defData.IdfaDefs _get_idfa() {
			return this._idfa;
		}
		
		
		protected global::System.Collections.Generic.Dictionary<int, double> _itemSpeedUpTable;
		
		public global::System.Collections.Generic.Dictionary<int, double> itemSpeedUpTable { get {
			return this._get_itemSpeedUpTable();
		} }
		
		protected global::System.Collections.Generic.Dictionary<int, double> _get_itemSpeedUpTable() {
			return this._itemSpeedUpTable;
		}
		
		
		protected double _maxAdLength;
		
		public double maxAdLength { get {
			return this._get_maxAdLength();
		} }
		
		protected double _get_maxAdLength() {
			return this._maxAdLength;
		}
		
		
		protected global::System.Collections.Generic.Dictionary<string, bool> _providers;
		
		public global::System.Collections.Generic.Dictionary<string, bool> providers { get {
			return this._get_providers();
		} }
		
		protected global::System.Collections.Generic.Dictionary<string, bool> _get_providers() {
			return this._providers;
		}
		
		
	}
}
