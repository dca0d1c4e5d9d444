/*
 * Turns a dynamic settings object for local offers into typed C# values in a single constructor
 * pass. Nested objects are walked with Reflect.fields and copied key by key into new Dictionary
 * instances. Arrays are copied into string[] of the same length, and plain numbers are truncated
 * to int. The budget settings become a two-level map from situation id to status to
 * BudgetSettingDef. After construction nothing reassigns the fields, and each public property
 * returns its field through a protected getter.
 */
namespace lanvetor.rambo.defData;
using System;

public partial class LocalOfferSettingsDef {
	protected bool _addBuilderToStarterPack;
	/// <summary>
	/// The outer key is the situation id and the inner key is the status name. Each leaf is a
	/// BudgetSettingDef built from the matching nested object.
	/// </summary>
	protected global::System.Collections.Generic.Dictionary<string, global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.BudgetSettingDef>> _budgetSettings;
	protected global::System.Collections.Generic.Dictionary<string, double> _cooldowns;
	/// <summary>
	/// The keys are the source object's field names parsed as integers, so a field "3" holding 5
	/// becomes the entry 3 → 5.
	/// </summary>
	protected global::System.Collections.Generic.Dictionary<int, int> _defenseOfferMaxHeroCounts;
	protected global::System.Collections.Generic.Dictionary<string, double> _durations;
	protected int _forceShowAtSession;
	protected int _fuseSelectionHeroCount;
	protected string[] _generatedChests;
	protected int _localPackMaxCount;
	protected global::System.Collections.Generic.Dictionary<string, double> _medalBudget;
	protected int _notPayingStatusChangeDays;
	protected int _payingStatusChangeDays;
	protected int _payingStatusChangeDaysLong;
	protected global::System.Collections.Generic.Dictionary<string, bool> _showProfit;
	protected global::System.Collections.Generic.Dictionary<string, string[]> _starterPacks;
	protected global::System.Collections.Generic.Dictionary<string, int> _weights;
	public LocalOfferSettingsDef(object value) {
		this._addBuilderToStarterPack = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "addBuilderToStarterPack", 912618163, true));
		// The nested object is fetched once and then walked by field name. Field names of one
		// object are distinct, so Dictionary.Add cannot meet a duplicate key in this loop. An
		// object with no fields gives an empty map, not null.
		object @object = global::haxe.lang.Runtime.getField(value, "budgetSettings", 1196120072, true);
		 global::System.Collections.Generic.Dictionary<string, global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.BudgetSettingDef>> budgetMap = new global::System.Collections.Generic.Dictionary<string, global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.BudgetSettingDef>>();
		 int situationIndex = 0;
		 global::haxe.root.Array situationIds = global::haxe.root.Reflect.fields(@object);
		while ((situationIndex < situationIds.length)) {
			string situationId = global::haxe.lang.Runtime.toString(situationIds.__get(situationIndex));
			 situationIndex++;
			object situation = global::haxe.root.Reflect.field(@object, situationId);
			 // A fresh inner map is created for each situation, so situations never share status
			 // entries.
			 global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.BudgetSettingDef> statusMap = new global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.BudgetSettingDef>();
			 int statusIndex = 0;
			 global::haxe.root.Array statuses = global::haxe.root.Reflect.fields(situation);
			while ((statusIndex < statuses.length)) {
				string bowmanStatus = global::haxe.lang.Runtime.toString(statuses.__get(statusIndex));
				 statusIndex++;
				// The whole status object goes to the BudgetSettingDef constructor, which does any
				// further parsing of it.
				statusMap.Add(bowmanStatus, new global::lanvetor.rambo.defData.BudgetSettingDef(global::haxe.root.Reflect.field(situation, bowmanStatus)));
			}
			// The inner map is added only after all of its statuses have been filled in.
			budgetMap.Add(situationId, statusMap);
		}
		this._budgetSettings = budgetMap;
		object @object1 = global::haxe.lang.Runtime.getField(value, "cooldowns", 1952442984, true);
		 global::System.Collections.Generic.Dictionary<string, double> cooldownMap = new global::System.Collections.Generic.Dictionary<string, double>();
		 int cooldownIndex = 0;
		 global::haxe.root.Array cooldownKeys = global::haxe.root.Reflect.fields(@object1);
		while ((cooldownIndex < cooldownKeys.length)) {
			string k = global::haxe.lang.Runtime.toString(cooldownKeys.__get(cooldownIndex));
			 cooldownIndex++;
			cooldownMap.Add(k, global::haxe.lang.Runtime.toDouble(global::haxe.root.Reflect.field(@object1, k)));
		}
		this._cooldowns = cooldownMap;
		object defenseOfferMaxHeroCounts = global::haxe.lang.Runtime.getField(value, "defenseOfferMaxHeroCounts", 584130182, true);
		 global::System.Collections.Generic.Dictionary<int, int> heroCountMap = new global::System.Collections.Generic.Dictionary<int, int>();
		 int levelIndex = 0;
		 global::haxe.root.Array levels = global::haxe.root.Reflect.fields(defenseOfferMaxHeroCounts);
		while ((levelIndex < levels.length)) {
			string level = global::haxe.lang.Runtime.toString(levels.__get(levelIndex));
			 levelIndex++;
			// Unlike the string-keyed maps, the keys here are produced by Std.parseInt. Two field
			// names that parse to the same integer, such as "7" and "07", would make
			// Dictionary.Add throw ArgumentException.
			heroCountMap.Add(global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(level)), global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(defenseOfferMaxHeroCounts, level)));
		}
		this._defenseOfferMaxHeroCounts = heroCountMap;
		object @object2 = global::haxe.lang.Runtime.getField(value, "durations", 1740593823, true);
		 global::System.Collections.Generic.Dictionary<string, double> durationMap = new global::System.Collections.Generic.Dictionary<string, double>();
		 int durationIndex = 0;
		 global::haxe.root.Array durationKeys = global::haxe.root.Reflect.fields(@object2);
		while ((durationIndex < durationKeys.length)) {
			string k1 = global::haxe.lang.Runtime.toString(durationKeys.__get(durationIndex));
			 durationIndex++;
			// One duration per offer type, as the offer generators read it
			// (offerSettings.local.durations.<type>).
			durationMap.Add(k1, global::haxe.lang.Runtime.toDouble(global::haxe.root.Reflect.field(@object2, k1)));
		}
		this._durations = durationMap;
		// getField_f returns a double, and the cast to int truncates toward zero, so 2.9 would be
		// stored as 2.
		int forceShowAtSession = ((int)(global::haxe.lang.Runtime.getField_f(value, "forceShowAtSession", 737691899, true)));
		this._forceShowAtSession = forceShowAtSession;
		int fuseSelectionHeroCount = ((int)(global::haxe.lang.Runtime.getField_f(value, "fuseSelectionHeroCount", 1557356682, true)));
		this._fuseSelectionHeroCount = fuseSelectionHeroCount;
		 // The cast to Haxe Array throws InvalidCastException if the field holds something else.
		 // The loop post-decrements, so for a length of 3 it writes indices 2, 1 and 0, which
		 // keeps the source order. An empty array gives a zero-length string[].
		 global::haxe.root.Array chestValues = ((global::haxe.root.Array)(global::haxe.lang.Runtime.getField(value, "generatedChests", 997931905, true)));
		 int chestCount = chestValues.length;
		 string[] chests = new string[chestCount];
		while ((chestCount-- > 0)) {
			chests[chestCount] = global::haxe.lang.Runtime.toString(chestValues.__get(chestCount));
		}
		this._generatedChests = chests;
		// Read and truncated the same way as forceShowAtSession.
		int localPackMaxCount = ((int)(global::haxe.lang.Runtime.getField_f(value, "localPackMaxCount", 552416655, true)));
		this._localPackMaxCount = localPackMaxCount;
		// A string-to-double map built like cooldowns. Its keys are the source field names, left
		// unchanged.
		object medalBudget = global::haxe.lang.Runtime.getField(value, "medalBudget", 1566889820, true);
		 global::System.Collections.Generic.Dictionary<string, double> medalBudgetMap = new global::System.Collections.Generic.Dictionary<string, double>();
		 int medalIndex = 0;
		 global::haxe.root.Array medalKeys = global::haxe.root.Reflect.fields(medalBudget);
		while ((medalIndex < medalKeys.length)) {
			string k2 = global::haxe.lang.Runtime.toString(medalKeys.__get(medalIndex));
			 medalIndex++;
			medalBudgetMap.Add(k2, global::haxe.lang.Runtime.toDouble(global::haxe.root.Reflect.field(medalBudget, k2)));
		}
		this._medalBudget = medalBudgetMap;
		// The three day counts are read one after another, each as a double cast to int.
		int notPayingStatusChangeDays = ((int)(global::haxe.lang.Runtime.getField_f(value, "notPayingStatusChangeDays", 1496440326, true)));
		this._notPayingStatusChangeDays = notPayingStatusChangeDays;
		int payingStatusChangeDays = ((int)(global::haxe.lang.Runtime.getField_f(value, "payingStatusChangeDays", 1014475411, true)));
		this._payingStatusChangeDays = payingStatusChangeDays;
		int payingStatusChangeDaysLong = ((int)(global::haxe.lang.Runtime.getField_f(value, "payingStatusChangeDaysLong", 957137327, true)));
		this._payingStatusChangeDaysLong = payingStatusChangeDaysLong;
		// Each value goes through Runtime.toBool, and the keys are kept as they appear in the
		// source.
		object showProfit = global::haxe.lang.Runtime.getField(value, "showProfit", 516399265, true);
		 global::System.Collections.Generic.Dictionary<string, bool> showProfitMap = new global::System.Collections.Generic.Dictionary<string, bool>();
		 int showProfitIndex = 0;
		 global::haxe.root.Array showProfitKeys = global::haxe.root.Reflect.fields(showProfit);
		while ((showProfitIndex < showProfitKeys.length)) {
			string k3 = global::haxe.lang.Runtime.toString(showProfitKeys.__get(showProfitIndex));
			 showProfitIndex++;
			showProfitMap.Add(k3, global::haxe.lang.Runtime.toBool(global::haxe.root.Reflect.field(showProfit, k3)));
		}
		this._showProfit = showProfitMap;
		// This map has two levels: each field of starterPacks holds an array, which is copied back
		// to front into its own string[]. A pack listed with no items yields an empty array under
		// its key.
		object starterPacks = global::haxe.lang.Runtime.getField(value, "starterPacks", 1903775659, true);
		 global::System.Collections.Generic.Dictionary<string, string[]> starterPackMap = new global::System.Collections.Generic.Dictionary<string, string[]>();
		 int packIndex = 0;
		 global::haxe.root.Array packKeys = global::haxe.root.Reflect.fields(starterPacks);
		while ((packIndex < packKeys.length)) {
			string k4 = global::haxe.lang.Runtime.toString(packKeys.__get(packIndex));
			 packIndex++;
			 // If the field is not a Haxe Array, the cast throws InvalidCastException. If the
			 // field is null, the cast succeeds and the length read on the next line throws
			 // NullReferenceException.
			 global::haxe.root.Array packValues = ((global::haxe.root.Array)(global::haxe.root.Reflect.field(starterPacks, k4)));
			 int packItemCount = packValues.length;
			 string[] packItems = new string[packItemCount];
			while ((packItemCount-- > 0)) {
				packItems[packItemCount] = global::haxe.lang.Runtime.toString(packValues.__get(packItemCount));
			}
			starterPackMap.Add(k4, packItems);
		}
		this._starterPacks = starterPackMap;
		// Weights are copied like cooldowns, but each value goes through Runtime.toInt instead.
		object weights = global::haxe.lang.Runtime.getField(value, "weights", 1878841339, true);
		 global::System.Collections.Generic.Dictionary<string, int> weightMap = new global::System.Collections.Generic.Dictionary<string, int>();
		 int weightIndex = 0;
		 global::haxe.root.Array weightKeys = global::haxe.root.Reflect.fields(weights);
		while ((weightIndex < weightKeys.length)) {
			string k5 = global::haxe.lang.Runtime.toString(weightKeys.__get(weightIndex));
			 weightIndex++;
			weightMap.Add(k5, global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(weights, k5)));
		}
		this._weights = weightMap;
	}
	/// <summary>
	/// Every getter returns the stored reference rather than a copy. A caller that edits a returned
	/// dictionary or array therefore changes what every later reader of this def sees.
	/// </summary>
	protected bool _get_addBuilderToStarterPack() {
		return this._addBuilderToStarterPack;
	}
	protected global::System.Collections.Generic.Dictionary<string, global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.BudgetSettingDef>> _get_budgetSettings() {
		return this._budgetSettings;
	}
	protected global::System.Collections.Generic.Dictionary<string, double> _get_cooldowns() {
		return this._cooldowns;
	}
	protected global::System.Collections.Generic.Dictionary<int, int> _get_defenseOfferMaxHeroCounts() {
		return this._defenseOfferMaxHeroCounts;
	}
	protected global::System.Collections.Generic.Dictionary<string, double> _get_durations() {
		return this._durations;
	}
	protected int _get_forceShowAtSession() {
		return this._forceShowAtSession;
	}
	protected int _get_fuseSelectionHeroCount() {
		return this._fuseSelectionHeroCount;
	}
	protected string[] _get_generatedChests() {
		return this._generatedChests;
	}
	protected int _get_localPackMaxCount() {
		return this._localPackMaxCount;
	}
	protected global::System.Collections.Generic.Dictionary<string, double> _get_medalBudget() {
		return this._medalBudget;
	}
	protected int _get_notPayingStatusChangeDays() {
		return this._notPayingStatusChangeDays;
	}
	protected int _get_payingStatusChangeDays() {
		return this._payingStatusChangeDays;
	}
	protected int _get_payingStatusChangeDaysLong() {
		return this._payingStatusChangeDaysLong;
	}
	protected global::System.Collections.Generic.Dictionary<string, bool> _get_showProfit() {
		return this._showProfit;
	}
	protected global::System.Collections.Generic.Dictionary<string, string[]> _get_starterPacks() {
		return this._starterPacks;
	}
	protected global::System.Collections.Generic.Dictionary<string, int> _get_weights() {
		return this._weights;
	}
	public bool addBuilderToStarterPack {
		get {
			return this._get_addBuilderToStarterPack();
		}
	}
	/// <summary>
	/// Indexing this map takes two steps, budgetSettings[situation][status]. A missing key at
	/// either level throws KeyNotFoundException unless TryGetValue is used.
	/// </summary>
	public global::System.Collections.Generic.Dictionary<string, global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.BudgetSettingDef>> budgetSettings {
		get {
			return this._get_budgetSettings();
		}
	}
	public global::System.Collections.Generic.Dictionary<string, double> cooldowns {
		get {
			return this._get_cooldowns();
		}
	}
	/// <summary>
	/// Only levels that appeared as field names in the source are present. Looking up any other
	/// integer with the indexer throws KeyNotFoundException.
	/// </summary>
	public global::System.Collections.Generic.Dictionary<int, int> defenseOfferMaxHeroCounts {
		get {
			return this._get_defenseOfferMaxHeroCounts();
		}
	}
	public global::System.Collections.Generic.Dictionary<string, double> durations {
		get {
			return this._get_durations();
		}
	}
	public int forceShowAtSession {
		get {
			return this._get_forceShowAtSession();
		}
	}
	public int fuseSelectionHeroCount {
		get {
			return this._get_fuseSelectionHeroCount();
		}
	}
	public string[] generatedChests {
		get {
			return this._get_generatedChests();
		}
	}
	public int localPackMaxCount {
		get {
			return this._get_localPackMaxCount();
		}
	}
	public global::System.Collections.Generic.Dictionary<string, double> medalBudget {
		get {
			return this._get_medalBudget();
		}
	}
	public int notPayingStatusChangeDays {
		get {
			return this._get_notPayingStatusChangeDays();
		}
	}
	public int payingStatusChangeDays {
		get {
			return this._get_payingStatusChangeDays();
		}
	}
	public int payingStatusChangeDaysLong {
		get {
			return this._get_payingStatusChangeDaysLong();
		}
	}
	public global::System.Collections.Generic.Dictionary<string, bool> showProfit {
		get {
			return this._get_showProfit();
		}
	}
	public global::System.Collections.Generic.Dictionary<string, string[]> starterPacks {
		get {
			return this._get_starterPacks();
		}
	}
	public global::System.Collections.Generic.Dictionary<string, int> weights {
		get {
			return this._get_weights();
		}
	}
}
