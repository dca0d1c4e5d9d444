/*
 * Turns a loosely typed settings object into typed skill slot settings. The settings are two
 * arrays, a string-keyed cost table and two integers. The constructor reads every field once, and
 * afterwards the properties only return what was stored. The arrays and the dictionary are handed
 * out by reference, so a caller that edits them changes this object for every other reader.
 */
using System;
using System.Collections.Generic;
using haxe.lang;
using lanvetor.rambo;
using lanvetor.rambo.defData;

namespace lanvetor.rambo.defData {
	public class SkillSlotsSettings {
		public  SkillSlotsSettings(object value) {
			{
				// Each entry becomes a SlotSkillLevelWeight at the same index. The loop walks from
				// the last index down, but indexes line up, so order is kept. An empty source
				// array gives an empty result.
				haxe.root.Array tmp = ((haxe.root.Array) (haxe.lang.Runtime.getField(value, "hqLevelWeights", 1998451584, true)) );
				int len = tmp.length;
				lanvetor.rambo.defData.SlotSkillLevelWeight[] tmp1 = new lanvetor.rambo.defData.SlotSkillLevelWeight[len];
				while ((len-- > 0)) {
					tmp1[len] = new lanvetor.rambo.defData.SlotSkillLevelWeight(tmp.__get(len));
				}
				
				this._hqLevelWeights = tmp1;
			}
			
			
			// The int cast truncates the raw double, so 4.9 becomes 4.
			this._maxSkillSlots = ((int) (haxe.lang.Runtime.getField_f(value, "maxSkillSlots", 1225765160, true)) );
			{
				haxe.root.Array tmp = ((haxe.root.Array) (haxe.lang.Runtime.getField(value, "skillChangeCosts", 389457893, true)) );
				int len = tmp.length;
				int[] tmp1 = new int[len];
				while ((len-- > 0)) {
					// Each cost element is converted with Runtime.toInt into a plain int array, at
					// the same index as in the source.
					tmp1[len] = haxe.lang.Runtime.toInt(tmp.__get(len));
				}
				
				this._skillChangeCosts = tmp1;
			}
			
			
			object tmp2 = haxe.lang.Runtime.getField(value, "skillSlotCost", 941058588, true);
			System.Collections.Generic.Dictionary<string, int> h = new System.Collections.Generic.Dictionary<string, int>();
			int i = 0;
			// Every field name of the nested skillSlotCost object becomes a key, and its value,
			// converted to int, becomes the entry. An object with no fields leaves the dictionary
			// empty.
			haxe.root.Array tmp3 = haxe.root.Reflect.fields(tmp2);
			while ((i < tmp3.length)) {
				string k = haxe.lang.Runtime.toString(tmp3.__get(i));
				i++;
				h.Add(k, haxe.lang.Runtime.toInt(haxe.root.Reflect.field(tmp2, k)));
			}
			
			this._skillSlotCost = h;
			// Read last, after the cost table, and truncated to an int like the other integer
			// fields.
			this._skillSlotFuseCost = ((int) (haxe.lang.Runtime.getField_f(value, "skillSlotFuseCost", 1459617245, true)) );
		}
		
		
		protected lanvetor.rambo.defData.SlotSkillLevelWeight[] _hqLevelWeights;
		/// <summary>
		/// Returns the stored array itself, not a copy, so changes made by a caller are visible
		/// here.
		/// </summary>
		public lanvetor.rambo.defData.SlotSkillLevelWeight[] hqLevelWeights {
			get {
				return this._get_hqLevelWeights();
			}
		}
		
		
		protected int _maxSkillSlots;
		public int maxSkillSlots {
			get {
				return this._get_maxSkillSlots();
			}
		}
		
		
		protected int[] _skillChangeCosts;
		public int[] skillChangeCosts {
			get {
				return this._get_skillChangeCosts();
			}
		}
		
		
		protected System.Collections.Generic.Dictionary<string, int> _skillSlotCost;
		/// <summary>
		/// Returns the same dictionary built in the constructor, so adding or removing keys through
		/// it alters this object.
		/// </summary>
		public System.Collections.Generic.Dictionary<string, int> skillSlotCost {
			get {
				return this._get_skillSlotCost();
			}
		}
		
		
		protected int _skillSlotFuseCost;
		public int skillSlotFuseCost {
			get {
				return this._get_skillSlotFuseCost();
			}
		}
		
		
		protected lanvetor.rambo.defData.SlotSkillLevelWeight[] _get_hqLevelWeights() {
			return this._hqLevelWeights;
		}
		
		
		protected int _get_maxSkillSlots() {
			return this._maxSkillSlots;
		}
		
		
		protected int[] _get_skillChangeCosts() {
			return this._skillChangeCosts;
		}
		
		
		protected System.Collections.Generic.Dictionary<string, int> _get_skillSlotCost() {
			return this._skillSlotCost;
		}
		
		
		protected int _get_skillSlotFuseCost() {
			return this._skillSlotFuseCost;
		}
	}
}
