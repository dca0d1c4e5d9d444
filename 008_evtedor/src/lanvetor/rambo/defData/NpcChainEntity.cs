/*
 * Turns a dynamic record describing one chain event into typed fields. These are identifiers and
 * display strings, optional flags, an optional inbox block, recovery options and an ordered array
 * of stages. The required keys are eventId, name, recoveryOptions, shortDesc and stages;
 * everything else is read only when hasField finds the key, and its property is null otherwise.
 * Nested records are passed whole to NpcChainEntity_inbox, NpcChainsConsumableRecordDef and
 * NpcChainStage, which parse their own contents. NpcChains keeps one instance per key of its
 * events map.
 */
using System;
using haxe.lang;
namespace lanvetor.rambo.defData{
	public class NpcChainEntity
	{
		/// <summary>
		/// Fields are read in alphabetical key order. Each optional branch is independent, so any
		/// subset of the optional properties may be null at once.
		/// </summary>
		public    NpcChainEntity(object value)
		{
			if (haxe.root.Reflect.hasField(value, "activateLottery"))
			{
				// activateLottery and saveDamage are Nullable<bool>, so a missing key reads as
				// null rather than false, and code that tests them has to choose a default for
				// null.
				this._activateLottery = ((System.Nullable<bool>) (Runtime.toBool(Runtime.getField(value, "activateLottery", 160723222, true))) );
			}
			
			if (haxe.root.Reflect.hasField(value, "chainSetDesc"))
			{
				this._chainSetDesc = Runtime.toString(Runtime.getField(value, "chainSetDesc", 294077458, true));
			}
			
			if (haxe.root.Reflect.hasField(value, "chainsSetId"))
			{
				this._chainsSetId = Runtime.toString(Runtime.getField(value, "chainsSetId", 1041121899, true));
			}
			
			// An absent descriptions key leaves _descriptions null, while a present empty list
			// gives a zero-length array.
			if (haxe.root.Reflect.hasField(value, "descriptions"))
			{
				haxe.root.Array source = ((haxe.root.Array) (((haxe.root.Array) (Runtime.getField(value, "descriptions", 1514853367, true)) )) );
				int index = source.length;
				string[] items = new string[index];
				
				// Walks the source from the last index down to 0 and writes each converted item at
				// the same index, so order is preserved.
				while (((int) (index--) ) > 0) 
				{
					items[index] = Runtime.toString(source.__get(index));
				}
				
				this._descriptions = items;
			}
			
			// eventId and name are read without a presence check, unlike the optional display
			// strings before them.
			this._eventId = Runtime.toString(Runtime.getField(value, "eventId", 110805653, true));
			if (haxe.root.Reflect.hasField(value, "helpTitle"))
			{
				this._helpTitle = Runtime.toString(Runtime.getField(value, "helpTitle", 963163927, true));
			}
			
			if (haxe.root.Reflect.hasField(value, "icon"))
			{
				this._icon = Runtime.toString(Runtime.getField(value, "icon", 1169352569, true));
			}
			
			if (haxe.root.Reflect.hasField(value, "iconUrl"))
			{
				this._iconUrl = Runtime.toString(Runtime.getField(value, "iconUrl", 1444097398, true));
			}
			
			// The inbox is built only when its key is present; otherwise the inbox property is
			// null, so reach its title or iconUrl only after a null check.
			if (haxe.root.Reflect.hasField(value, "inbox"))
			{
				this._inbox = new lanvetor.rambo.defData.NpcChainEntity_inbox(Runtime.getField(value, "inbox", 1041440582, true));
			}
			
			this._name = Runtime.toString(Runtime.getField(value, "name", 1224700491, true));
			// recoveryOptions is always constructed, even though inbox, the other nested block, is
			// optional.
			this._recoveryOptions = new lanvetor.rambo.defData.NpcChainsConsumableRecordDef(Runtime.getField(value, "recoveryOptions", 191816329, true));
			if (haxe.root.Reflect.hasField(value, "rewardDescription"))
			{
				this._rewardDescription = Runtime.toString(Runtime.getField(value, "rewardDescription", 1829105101, true));
			}
			
			if (haxe.root.Reflect.hasField(value, "saveDamage"))
			{
				this._saveDamage = ((System.Nullable<bool>) (Runtime.toBool(Runtime.getField(value, "saveDamage", 1721637772, true))) );
			}
			
			// shortDesc is read unconditionally, while rewardDescription and topDescription are
			// optional.
			this._shortDesc = Runtime.toString(Runtime.getField(value, "shortDesc", 321453293, true));
			{
				// Stages are always read, so after construction _stages is a non-null array whose
				// order matches the source. Each element is parsed by the NpcChainStage
				// constructor, from the highest index down.
				haxe.root.Array source = ((haxe.root.Array) (((haxe.root.Array) (Runtime.getField(value, "stages", 99744757, true)) )) );
				int index = source.length;
				lanvetor.rambo.defData.NpcChainStage[] items = new lanvetor.rambo.defData.NpcChainStage[index];
				
				while (((int) (index--) ) > 0) 
				{
					items[index] = new lanvetor.rambo.defData.NpcChainStage(source.__get(index));
				}
				
				this._stages = items;
			}
			
			if (haxe.root.Reflect.hasField(value, "topDescription"))
			{
				this._topDescription = Runtime.toString(Runtime.getField(value, "topDescription", 2081409127, true));
			}
			
		}
		
		
		public     string topDescription
		{
			get{ return this._get_topDescription(); }
		}
		
		
		public     lanvetor.rambo.defData.NpcChainStage[] stages
		{
			get{ return this._get_stages(); }
		}
		
		
		public     string shortDesc
		{
			get{ return this._get_shortDesc(); }
		}
		
		
		public     System.Nullable<bool> saveDamage
		{
			get{ return this._get_saveDamage(); }
		}
		
		
		public     string rewardDescription
		{
			get{ return this._get_rewardDescription(); }
		}
		
		
		public     lanvetor.rambo.defData.NpcChainsConsumableRecordDef recoveryOptions
		{
			get{ return this._get_recoveryOptions(); }
		}
		
		
		public     string name
		{
			get{ return this._get_name(); }
		}
		
		
		public     lanvetor.rambo.defData.NpcChainEntity_inbox inbox
		{
			get{ return this._get_inbox(); }
		}
		
		
		public     string iconUrl
		{
			get{ return this._get_iconUrl(); }
		}
		
		
		public     string icon
		{
			get{ return this._get_icon(); }
		}
		
		
		public     string helpTitle
		{
			get{ return this._get_helpTitle(); }
		}
		
		
		public     string eventId
		{
			get{ return this._get_eventId(); }
		}
		
		
		public     string[] descriptions
		{
			get{ return this._get_descriptions(); }
		}
		
		
		public     string chainsSetId
		{
			get{ return this._get_chainsSetId(); }
		}
		
		
		public     string chainSetDesc
		{
			get{ return this._get_chainSetDesc(); }
		}
		
		
		public     System.Nullable<bool> activateLottery
		{
			get{ return this._get_activateLottery(); }
		}
		
		
		 /// <summary>
		 /// Null when activateLottery was absent from the record.
		 /// </summary>
		 protected   System.Nullable<bool> _activateLottery;
		
		 protected   string _chainSetDesc;
		
		 protected   string _chainsSetId;
		
		 protected   string[] _descriptions;
		
		 protected   string _eventId;
		
		 protected   string _helpTitle;
		
		 protected   string _icon;
		
		 protected   string _iconUrl;
		
		 /// <summary>
		 /// Null when no inbox key was present.
		 /// </summary>
		 protected   lanvetor.rambo.defData.NpcChainEntity_inbox _inbox;
		
		 protected   string _name;
		
		 protected   lanvetor.rambo.defData.NpcChainsConsumableRecordDef _recoveryOptions;
		
		 protected   string _rewardDescription;
		
		 protected   System.Nullable<bool> _saveDamage;
		
		 protected   string _shortDesc;
		
		 /// <summary>
		 /// Parsed stage definitions, one per element of the source stages list, in the same order.
		 /// </summary>
		 protected   lanvetor.rambo.defData.NpcChainStage[] _stages;
		
		 protected   string _topDescription;
		
		
		 protected   System.Nullable<bool> _get_activateLottery()
		{
			return this._activateLottery;
		}
		
		
		 protected   string _get_chainSetDesc()
		{
			return this._chainSetDesc;
		}
		
		
		 protected   string _get_chainsSetId()
		{
			return this._chainsSetId;
		}
		
		
		 protected   string[] _get_descriptions()
		{
			return this._descriptions;
		}
		
		
		 protected   string _get_eventId()
		{
			return this._eventId;
		}
		
		
		 protected   string _get_helpTitle()
		{
			return this._helpTitle;
		}
		
		
		 protected   string _get_icon()
		{
			return this._icon;
		}
		
		
		 protected   string _get_iconUrl()
		{
			return this._iconUrl;
		}
		
		
		 protected   lanvetor.rambo.defData.NpcChainEntity_inbox _get_inbox()
		{
			return this._inbox;
		}
		
		
		 protected   string _get_name()
		{
			return this._name;
		}
		
		
		 protected   lanvetor.rambo.defData.NpcChainsConsumableRecordDef _get_recoveryOptions()
		{
			return this._recoveryOptions;
		}
		
		
		 protected   string _get_rewardDescription()
		{
			return this._rewardDescription;
		}
		
		
		 protected   System.Nullable<bool> _get_saveDamage()
		{
			return this._saveDamage;
		}
		
		
		 protected   string _get_shortDesc()
		{
			return this._shortDesc;
		}
		
		
		 protected   lanvetor.rambo.defData.NpcChainStage[] _get_stages()
		{
			return this._stages;
		}
		
		
		 protected   string _get_topDescription()
		{
			return this._topDescription;
		}
		
	}
}
