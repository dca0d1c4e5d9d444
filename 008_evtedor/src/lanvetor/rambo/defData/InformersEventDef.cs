/*
 * Reads an event's settings: a time window, a drop chance, a consumable id, two integer
 * thresholds, a save flag and a table of InformersHqDef keyed by int. The table arrives as an
 * object whose field names are numbers written as text. Each name is parsed into an int key, so
 * lookups use integers. No key is checked for presence, and no field changes after construction.
 */
using System;
using System.Collections.Generic;

namespace lanvetor.rambo.defData {
public class InformersEventDef  {
	
	public InformersEventDef(object value) {
		// dropChance is stored as read, with no range check.
		this._dropChance = haxe.lang.Runtime.getField_f(value, "dropChance", 1994524547, true);
		this._endTime = haxe.lang.Runtime.getField_f(value, "endTime", 790726024, true);
		// The dictionary is created before filling, so a source object with no fields leaves it
		// empty rather than null.
		this._headquarterDependent =  new  System.Collections.Generic.Dictionary<int, lanvetor.rambo.defData.InformersHqDef>() ;
		object _g = haxe.lang.Runtime.getField(value, "headquarterDependent", 358999379, true);
		{
			 // Each field name is parsed with Std.parseInt, e.g. the name "3" becomes key 3, and
			 // its value becomes an InformersHqDef. Dictionary.Add throws on a repeated key, so
			 // two names that parse to the same number stop construction.
			 haxe.root.Array _g1 =  haxe.root.Reflect.fields(_g) ;
			int _g2 = 0;
			while ((_g2 < _g1.length)) {
				 string k =  haxe.lang.Runtime.toString(_g1.__get(_g2)) ;
				_g2++;
				this._headquarterDependent.Add(haxe.lang.Runtime.toInt(haxe.root.Std.parseInt(k)), new lanvetor.rambo.defData.InformersHqDef(haxe.root.Reflect.field(_g, k)));
			}
		}
		this._informersConsumableId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "informersConsumableId", 391731803, true));
		// Both counts are doubles truncated to int, e.g. 2.9 gives 2.
		this._luckyInformersCount = (int) haxe.lang.Runtime.getField_f(value, "luckyInformersCount", 1214755898, true);
		this._minSquadsCountForLuck = (int) haxe.lang.Runtime.getField_f(value, "minSquadsCountForLuck", 257365078, true);
		this._saveDamage = haxe.lang.Runtime.toBool(haxe.lang.Runtime.getField(value, "saveDamage", 1721637772, true));
		// startTime and endTime are stored independently; nothing here checks that startTime comes
		// before endTime.
		this._startTime = haxe.lang.Runtime.getField_f(value, "startTime", 99632527, true);
	}
	
	
	public double startTime {
		get { return this._get_startTime(); }
	}
	
	public bool saveDamage {
		get { return this._get_saveDamage(); }
	}
	
	public int minSquadsCountForLuck {
		get { return this._get_minSquadsCountForLuck(); }
	}
	
	public int luckyInformersCount {
		get { return this._get_luckyInformersCount(); }
	}
	
	public string informersConsumableId {
		get { return this._get_informersConsumableId(); }
	}
	
	/// <summary>
	/// Returns the live dictionary, so a caller that adds or removes entries changes this
	/// definition.
	/// </summary>
	public Dictionary<int, InformersHqDef> headquarterDependent {
		get { return this._get_headquarterDependent(); }
	}
	
	public double endTime {
		get { return this._get_endTime(); }
	}
	
	public double dropChance {
		get { return this._get_dropChance(); }
	}
	
	
	protected double _get_dropChance() {
		return this._dropChance;
	}
	
	protected double _get_endTime() {
		return this._endTime;
	}
	
	protected  System.Collections.Generic.Dictionary<int, lanvetor.rambo.defData.InformersHqDef> _get_headquarterDependent() {
		return this._headquarterDependent;
	}
	
	protected string _get_informersConsumableId() {
		return this._informersConsumableId;
	}
	
	protected int _get_luckyInformersCount() {
		return this._luckyInformersCount;
	}
	
	protected int _get_minSquadsCountForLuck() {
		return this._minSquadsCountForLuck;
	}
	
	protected bool _get_saveDamage() {
		return this._saveDamage;
	}
	
	protected double _get_startTime() {
		return this._startTime;
	}
	
	protected double _dropChance;
	
	protected double _endTime;
	
	protected  System.Collections.Generic.Dictionary<int, lanvetor.rambo.defData.InformersHqDef> _headquarterDependent;
	
	protected string _informersConsumableId;
	
	protected int _luckyInformersCount;
	
	protected int _minSquadsCountForLuck;
	
	protected bool _saveDamage;
	
	protected double _startTime;
	
}
}
