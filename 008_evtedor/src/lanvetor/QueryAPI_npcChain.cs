/*
 * Exposes the npc chain queries as typed C# methods, each forwarding its arguments to the matching
 * method on subqueries while the writeLock flag on queries.context.storage is held true. Every
 * method follows one order: set the flag, make the call, clear the flag, then convert the result
 * outside the try block. If the call throws, the exception is stored in
 * haxe.lang.Exceptions.exception, the flag is cleared and the same exception is rethrown. The flag
 * is a plain bool that is set and cleared, not counted, so it is false after any of these methods
 * returns or throws, whatever it was before. Untyped results are wrapped in typed classes, haxe
 * arrays are copied into string arrays, and reflected objects become dictionaries keyed by parsed
 * ints; a null result passes through as null.
 */
namespace lanvetor
{
	/// <summary>
	/// Holds no state beyond the two references. Every method is virtual, so a subclass can replace
	/// any single query and keep the locking behaviour of the others.
	/// </summary>
	public class QueryAPI_npcChain
	{
		/// <summary>
		/// Shared client queries object. Only its context.storage.writeLock flag is touched here:
		/// it is set before each forwarded call and cleared after it.
		/// </summary>
		protected global::evtedor.client.Queries queries;
		/// <summary>
		/// Receives every forwarded call. All answers come from here; this class only adds the lock
		/// flag handling and type conversion around them.
		/// </summary>
		protected global::evtedor.modules.npcChains.NpcChainQueries subqueries;
		
		/// <summary>
		/// Stores both references as given, with no checks. Every method dereferences both, so
		/// neither may be null by the time a query is made.
		/// </summary>
		public QueryAPI_npcChain(global::evtedor.client.Queries queries, global::evtedor.modules.npcChains.NpcChainQueries subqueries)
		{
			this.queries = queries;
			this.subqueries = subqueries;
			
		}
		
		/// <summary>
		/// Returns the string from subqueries.getCurrentCellId for defId; a null answer comes back
		/// as null.
		/// </summary>
		public virtual string GetCurrentCellId(string defId)
		{
			{
				// Left unassigned here. The compiler accepts the later read because the catch
				// block always rethrows, so the read is only reached after the try has assigned
				// it.
				string source;
				try
				{
					// Raised only for the span of the subqueries call. Every method in this class
					// repeats this set, call, clear sequence.
					queries.context.storage.writeLock = true;
					
					string _tmp = this.subqueries.getCurrentCellId(defId);
					
					// Cleared before the result is stored, so any conversion work after the try
					// runs with the flag already false.
					queries.context.storage.writeLock = false;
					source = _tmp;
				}
				catch (global::System.Exception _g)
				{
					// Records the caught exception in the static haxe.lang.Exceptions.exception
					// slot before rethrowing, overwriting whatever an earlier failure left there.
					global::haxe.lang.Exceptions.exception = _g;
					
					// Clearing here as well keeps the flag from staying true when the forwarded
					// call throws.
					queries.context.storage.writeLock = false;
					// A bare throw rethrows the same exception object with its original stack
					// trace.
					throw;
				}
				
				// Both branches yield the same value: a non-null string as is, and null as null.
				// The other string-returning methods here follow the same shape.
				if (source != default(string))
				{
					return source;
				}
				else
				{
					return default(string);
				}
			}
		}
		
		
		/// <summary>
		/// Forwards defId and targetCellId. A bool needs no null handling, so the value comes back
		/// unchanged.
		/// </summary>
		public virtual bool IsCellAStartpoint(string defId, string targetCellId)
		{
			bool result;
			try
			{
				queries.context.storage.writeLock = true;
				
				bool _tmp = this.subqueries.isCellAStartpoint(defId, targetCellId);
				
				queries.context.storage.writeLock = false;
				result = _tmp;
			}
			catch (global::System.Exception _g)
			{
				global::haxe.lang.Exceptions.exception = _g;
				
				queries.context.storage.writeLock = false;
				throw;
			}
			
			return result;
		}
		
		
		/// <summary>
		/// Takes an int heroId, unlike IsHeroLocked, which takes a string. Wraps the raw object
		/// from subqueries.getHeroStatus in ChainHeroStatus.
		/// </summary>
		public virtual global::lanvetor.rambo.modules.npcChains.npcChainQueries.ChainHeroStatus GetHeroStatus(int heroId)
		{
			object result = default(object);
			try
			{
				queries.context.storage.writeLock = true;
				
				object _tmp = this.subqueries.getHeroStatus(heroId);
				
				queries.context.storage.writeLock = false;
				result = _tmp;
			}
			catch (global::System.Exception _g)
			{
				global::haxe.lang.Exceptions.exception = _g;
				
				queries.context.storage.writeLock = false;
				throw;
			}
			
			// Only a non-null raw result is wrapped. Null yields a null ChainHeroStatus rather
			// than an empty wrapper, and every other wrapping method here does the same.
			if (result != default(object))
			{
				return new global::lanvetor.rambo.modules.npcChains.npcChainQueries.ChainHeroStatus(result);
			}
			else
			{
				return default(global::lanvetor.rambo.modules.npcChains.npcChainQueries.ChainHeroStatus);
			}
		}
		
		
		/// <summary>
		/// Keyed by eventId rather than defId. The double from subqueries.getChainEndTime is
		/// returned as is, with no conversion or rounding.
		/// </summary>
		public virtual double GetChainEndTime(string eventId)
		{
			double result;
			try
			{
				queries.context.storage.writeLock = true;
				
				double _tmp = this.subqueries.getChainEndTime(eventId);
				
				queries.context.storage.writeLock = false;
				result = _tmp;
			}
			catch (global::System.Exception _g)
			{
				global::haxe.lang.Exceptions.exception = _g;
				
				queries.context.storage.writeLock = false;
				throw;
			}
			
			return result;
		}
		
		
		/// <summary>
		/// Double result from subqueries.getEventFinishTime for defId, returned without conversion.
		/// </summary>
		public virtual double GetEventFinishTime(string defId)
		{
			double result;
			try
			{
				queries.context.storage.writeLock = true;
				
				double _tmp = this.subqueries.getEventFinishTime(defId);
				
				queries.context.storage.writeLock = false;
				result = _tmp;
			}
			catch (global::System.Exception _g)
			{
				global::haxe.lang.Exceptions.exception = _g;
				
				queries.context.storage.writeLock = false;
				throw;
			}
			
			return result;
		}
		
		
		/// <summary>
		/// Int count for defId, returned as is. GetCompletedCellsCountInNpcChain takes the same
		/// defId and makes its own separate call.
		/// </summary>
		public virtual int GetTotalCellsCountInNpcChain(string defId)
		{
			int result;
			try
			{
				queries.context.storage.writeLock = true;
				
				int _tmp = this.subqueries.getTotalCellsCountInNpcChain(defId);
				
				queries.context.storage.writeLock = false;
				result = _tmp;
			}
			catch (global::System.Exception _g)
			{
				global::haxe.lang.Exceptions.exception = _g;
				
				queries.context.storage.writeLock = false;
				throw;
			}
			
			return result;
		}
		
		
		/// <summary>
		/// Takes no arguments, so its answer depends only on state reached through subqueries; null
		/// passes through as null.
		/// </summary>
		public virtual string GetFirstNightmareEvent()
		{
			{
				string source;
				try
				{
					queries.context.storage.writeLock = true;
					
					string _tmp = this.subqueries.getFirstNightmareEvent();
					
					queries.context.storage.writeLock = false;
					source = _tmp;
				}
				catch (global::System.Exception _g)
				{
					global::haxe.lang.Exceptions.exception = _g;
					
					queries.context.storage.writeLock = false;
					throw;
				}
				
				if (source != default(string))
				{
					return source;
				}
				else
				{
					return default(string);
				}
			}
		}
		
		
		/// <summary>
		/// No-argument bool query. The value from subqueries.canCraftNightmareConsumable is
		/// returned unchanged.
		/// </summary>
		public virtual bool CanCraftNightmareConsumable()
		{
			bool result;
			try
			{
				queries.context.storage.writeLock = true;
				
				bool _tmp = this.subqueries.canCraftNightmareConsumable();
				
				queries.context.storage.writeLock = false;
				result = _tmp;
			}
			catch (global::System.Exception _g)
			{
				global::haxe.lang.Exceptions.exception = _g;
				
				queries.context.storage.writeLock = false;
				throw;
			}
			
			return result;
		}
		
		
		/// <summary>
		/// Looks up one cell by the pair defId and cellId. Both are passed through unchecked, so
		/// null or unknown ids are left to subqueries.
		/// </summary>
		public virtual bool IsNightmareCell(string defId, string cellId)
		{
			bool result;
			try
			{
				queries.context.storage.writeLock = true;
				
				bool _tmp = this.subqueries.isNightmareCell(defId, cellId);
				
				queries.context.storage.writeLock = false;
				result = _tmp;
			}
			catch (global::System.Exception _g)
			{
				global::haxe.lang.Exceptions.exception = _g;
				
				queries.context.storage.writeLock = false;
				throw;
			}
			
			return result;
		}
		
		
		/// <summary>
		/// Int answer for the defId and cellId pair, returned without any range check.
		/// </summary>
		public virtual int GetNightmareLevel(string defId, string cellId)
		{
			int result;
			try
			{
				queries.context.storage.writeLock = true;
				
				int _tmp = this.subqueries.getNightmareLevel(defId, cellId);
				
				queries.context.storage.writeLock = false;
				result = _tmp;
			}
			catch (global::System.Exception _g)
			{
				global::haxe.lang.Exceptions.exception = _g;
				
				queries.context.storage.writeLock = false;
				throw;
			}
			
			return result;
		}
		
		
		/// <summary>
		/// Int answer for defId alone, returned without any range check.
		/// </summary>
		public virtual int GetNightmareProgress(string defId)
		{
			int result;
			try
			{
				queries.context.storage.writeLock = true;
				
				int _tmp = this.subqueries.getNightmareProgress(defId);
				
				queries.context.storage.writeLock = false;
				result = _tmp;
			}
			catch (global::System.Exception _g)
			{
				global::haxe.lang.Exceptions.exception = _g;
				
				queries.context.storage.writeLock = false;
				throw;
			}
			
			return result;
		}
		
		
		/// <summary>
		/// Bool answer for the defId and cellId pair from subqueries.isUpgraded.
		/// </summary>
		public virtual bool IsUpgraded(string defId, string cellId)
		{
			bool result;
			try
			{
				queries.context.storage.writeLock = true;
				
				bool _tmp = this.subqueries.isUpgraded(defId, cellId);
				
				queries.context.storage.writeLock = false;
				result = _tmp;
			}
			catch (global::System.Exception _g)
			{
				global::haxe.lang.Exceptions.exception = _g;
				
				queries.context.storage.writeLock = false;
				throw;
			}
			
			return result;
		}
		
		
		/// <summary>
		/// Returns the same wrapper type as GetNightmareBattleModifier, but fills it from
		/// subqueries.getNightmareGains.
		/// </summary>
		public virtual global::lanvetor.rambo.defData.NightmareBattleModifier GetNightmareGains(string defId, string cellId)
		{
			object result = default(object);
			try
			{
				queries.context.storage.writeLock = true;
				
				object _tmp = this.subqueries.getNightmareGains(defId, cellId);
				
				queries.context.storage.writeLock = false;
				result = _tmp;
			}
			catch (global::System.Exception _g)
			{
				global::haxe.lang.Exceptions.exception = _g;
				
				queries.context.storage.writeLock = false;
				throw;
			}
			
			// A non-null raw object is wrapped in NightmareBattleModifier; null stays null.
			if (result != default(object))
			{
				return new global::lanvetor.rambo.defData.NightmareBattleModifier(result);
			}
			else
			{
				return default(global::lanvetor.rambo.defData.NightmareBattleModifier);
			}
		}
		
		
		/// <summary>
		/// Wraps the raw object from subqueries.getNightmareBattleModifier for the defId and cellId
		/// pair; null stays null.
		/// </summary>
		public virtual global::lanvetor.rambo.defData.NightmareBattleModifier GetNightmareBattleModifier(string defId, string cellId)
		{
			object result = default(object);
			try
			{
				queries.context.storage.writeLock = true;
				
				object _tmp = this.subqueries.getNightmareBattleModifier(defId, cellId);
				
				queries.context.storage.writeLock = false;
				result = _tmp;
			}
			catch (global::System.Exception _g)
			{
				global::haxe.lang.Exceptions.exception = _g;
				
				queries.context.storage.writeLock = false;
				throw;
			}
			
			if (result != default(object))
			{
				return new global::lanvetor.rambo.defData.NightmareBattleModifier(result);
			}
			else
			{
				return default(global::lanvetor.rambo.defData.NightmareBattleModifier);
			}
		}
		
		
		/// <summary>
		/// String answer for the defId and cellId pair; null passes through.
		/// </summary>
		public virtual string GetBasePrefab(string defId, string cellId)
		{
			{
				string source;
				try
				{
					queries.context.storage.writeLock = true;
					
					string _tmp = this.subqueries.getBasePrefab(defId, cellId);
					
					queries.context.storage.writeLock = false;
					source = _tmp;
				}
				catch (global::System.Exception _g)
				{
					global::haxe.lang.Exceptions.exception = _g;
					
					queries.context.storage.writeLock = false;
					throw;
				}
				
				if (source != default(string))
				{
					return source;
				}
				else
				{
					return default(string);
				}
			}
		}
		
		
		/// <summary>
		/// Same pattern as GetBasePrefab, forwarding the pair to subqueries.getAmbientPrefab
		/// instead.
		/// </summary>
		public virtual string GetAmbientPrefab(string defId, string cellId)
		{
			{
				string source;
				try
				{
					queries.context.storage.writeLock = true;
					
					string _tmp = this.subqueries.getAmbientPrefab(defId, cellId);
					
					queries.context.storage.writeLock = false;
					source = _tmp;
				}
				catch (global::System.Exception _g)
				{
					global::haxe.lang.Exceptions.exception = _g;
					
					queries.context.storage.writeLock = false;
					throw;
				}
				
				if (source != default(string))
				{
					return source;
				}
				else
				{
					return default(string);
				}
			}
		}
		
		
		/// <summary>
		/// String answer for defId from subqueries.getNightmareChest; null passes through.
		/// </summary>
		public virtual string GetNightmareChest(string defId)
		{
			{
				string source;
				try
				{
					queries.context.storage.writeLock = true;
					
					string _tmp = this.subqueries.getNightmareChest(defId);
					
					queries.context.storage.writeLock = false;
					source = _tmp;
				}
				catch (global::System.Exception _g)
				{
					global::haxe.lang.Exceptions.exception = _g;
					
					queries.context.storage.writeLock = false;
					throw;
				}
				
				if (source != default(string))
				{
					return source;
				}
				else
				{
					return default(string);
				}
			}
		}
		
		
		/// <summary>
		/// No-argument int query answered by subqueries.getNightmareConsumablesCount.
		/// </summary>
		public virtual int GetNightmareConsumablesCount()
		{
			int result;
			try
			{
				queries.context.storage.writeLock = true;
				
				int _tmp = this.subqueries.getNightmareConsumablesCount();
				
				queries.context.storage.writeLock = false;
				result = _tmp;
			}
			catch (global::System.Exception _g)
			{
				global::haxe.lang.Exceptions.exception = _g;
				
				queries.context.storage.writeLock = false;
				throw;
			}
			
			return result;
		}
		
		
		/// <summary>
		/// No-argument bool query with its own subqueries method. It does not test
		/// GetNightmareConsumablesCount for zero here.
		/// </summary>
		public virtual bool IsNightmareConsumablesAbsent()
		{
			bool result;
			try
			{
				queries.context.storage.writeLock = true;
				
				bool _tmp = this.subqueries.isNightmareConsumablesAbsent();
				
				queries.context.storage.writeLock = false;
				result = _tmp;
			}
			catch (global::System.Exception _g)
			{
				global::haxe.lang.Exceptions.exception = _g;
				
				queries.context.storage.writeLock = false;
				throw;
			}
			
			return result;
		}
		
		
		/// <summary>
		/// Bool answer for the defId and cellId pair from subqueries.isCellComplete.
		/// </summary>
		public virtual bool IsCellComplete(string defId, string cellId)
		{
			bool result;
			try
			{
				queries.context.storage.writeLock = true;
				
				bool _tmp = this.subqueries.isCellComplete(defId, cellId);
				
				queries.context.storage.writeLock = false;
				result = _tmp;
			}
			catch (global::System.Exception _g)
			{
				global::haxe.lang.Exceptions.exception = _g;
				
				queries.context.storage.writeLock = false;
				throw;
			}
			
			return result;
		}
		
		
		/// <summary>
		/// Bool answer for the same pair from subqueries.isCellAvailable. It is not derived from
		/// IsCellComplete in this class.
		/// </summary>
		public virtual bool IsCellAvailable(string defId, string cellId)
		{
			bool result;
			try
			{
				queries.context.storage.writeLock = true;
				
				bool _tmp = this.subqueries.isCellAvailable(defId, cellId);
				
				queries.context.storage.writeLock = false;
				result = _tmp;
			}
			catch (global::System.Exception _g)
			{
				global::haxe.lang.Exceptions.exception = _g;
				
				queries.context.storage.writeLock = false;
				throw;
			}
			
			return result;
		}
		
		
		/// <summary>
		/// Bool for defId from subqueries.isEventStarted, returned unchanged.
		/// </summary>
		public virtual bool IsEventStarted(string defId)
		{
			bool result;
			try
			{
				queries.context.storage.writeLock = true;
				
				bool _tmp = this.subqueries.isEventStarted(defId);
				
				queries.context.storage.writeLock = false;
				result = _tmp;
			}
			catch (global::System.Exception _g)
			{
				global::haxe.lang.Exceptions.exception = _g;
				
				queries.context.storage.writeLock = false;
				throw;
			}
			
			return result;
		}
		
		
		/// <summary>
		/// Bool for defId from subqueries.isEventLocked. It is independent of IsEventStarted here,
		/// so both can be asked in either order.
		/// </summary>
		public virtual bool IsEventLocked(string defId)
		{
			bool result;
			try
			{
				queries.context.storage.writeLock = true;
				
				bool _tmp = this.subqueries.isEventLocked(defId);
				
				queries.context.storage.writeLock = false;
				result = _tmp;
			}
			catch (global::System.Exception _g)
			{
				global::haxe.lang.Exceptions.exception = _g;
				
				queries.context.storage.writeLock = false;
				throw;
			}
			
			return result;
		}
		
		
		/// <summary>
		/// Bool for defId from subqueries.canChangeSquads, returned unchanged.
		/// </summary>
		public virtual bool CanChangeSquads(string defId)
		{
			bool result;
			try
			{
				queries.context.storage.writeLock = true;
				
				bool _tmp = this.subqueries.canChangeSquads(defId);
				
				queries.context.storage.writeLock = false;
				result = _tmp;
			}
			catch (global::System.Exception _g)
			{
				global::haxe.lang.Exceptions.exception = _g;
				
				queries.context.storage.writeLock = false;
				throw;
			}
			
			return result;
		}
		
		
		/// <summary>
		/// AllSquadsStaffed and AllSquadsEmpty are separate calls. Both can be asked for the same
		/// defId, and neither is computed from the other here.
		/// </summary>
		public virtual bool AllSquadsStaffed(string defId)
		{
			bool result;
			try
			{
				queries.context.storage.writeLock = true;
				
				bool _tmp = this.subqueries.allSquadsStaffed(defId);
				
				queries.context.storage.writeLock = false;
				result = _tmp;
			}
			catch (global::System.Exception _g)
			{
				global::haxe.lang.Exceptions.exception = _g;
				
				queries.context.storage.writeLock = false;
				throw;
			}
			
			return result;
		}
		
		
		/// <summary>
		/// Bool for defId from subqueries.allSquadsEmpty, returned unchanged.
		/// </summary>
		public virtual bool AllSquadsEmpty(string defId)
		{
			bool result;
			try
			{
				queries.context.storage.writeLock = true;
				
				bool _tmp = this.subqueries.allSquadsEmpty(defId);
				
				queries.context.storage.writeLock = false;
				result = _tmp;
			}
			catch (global::System.Exception _g)
			{
				global::haxe.lang.Exceptions.exception = _g;
				
				queries.context.storage.writeLock = false;
				throw;
			}
			
			return result;
		}
		
		
		/// <summary>
		/// Bool for defId from subqueries.anySquadsReadyForBattle, returned unchanged.
		/// </summary>
		public virtual bool AnySquadsReadyForBattle(string defId)
		{
			bool result;
			try
			{
				queries.context.storage.writeLock = true;
				
				bool _tmp = this.subqueries.anySquadsReadyForBattle(defId);
				
				queries.context.storage.writeLock = false;
				result = _tmp;
			}
			catch (global::System.Exception _g)
			{
				global::haxe.lang.Exceptions.exception = _g;
				
				queries.context.storage.writeLock = false;
				throw;
			}
			
			return result;
		}
		
		
		/// <summary>
		/// Keyed by chainEventId; null passes through as null.
		/// </summary>
		public virtual string GetNpcChainQuestId(string chainEventId)
		{
			{
				string source;
				try
				{
					queries.context.storage.writeLock = true;
					
					string _tmp = this.subqueries.getNpcChainQuestId(chainEventId);
					
					queries.context.storage.writeLock = false;
					source = _tmp;
				}
				catch (global::System.Exception _g)
				{
					global::haxe.lang.Exceptions.exception = _g;
					
					queries.context.storage.writeLock = false;
					throw;
				}
				
				if (source != default(string))
				{
					return source;
				}
				else
				{
					return default(string);
				}
			}
		}
		
		
		/// <summary>
		/// Returns a string, not a bool, even though the name starts with Can. The value from
		/// subqueries.canStartEvent comes back unchanged, null included.
		/// </summary>
		public virtual string CanStartEvent(string defId)
		{
			{
				string source;
				try
				{
					queries.context.storage.writeLock = true;
					
					string _tmp = this.subqueries.canStartEvent(defId);
					
					queries.context.storage.writeLock = false;
					source = _tmp;
				}
				catch (global::System.Exception _g)
				{
					global::haxe.lang.Exceptions.exception = _g;
					
					queries.context.storage.writeLock = false;
					throw;
				}
				
				if (source != default(string))
				{
					return source;
				}
				else
				{
					return default(string);
				}
			}
		}
		
		
		/// <summary>
		/// Takes heroId as a string, whereas GetHeroStatus takes an int.
		/// </summary>
		public virtual bool IsHeroLocked(string heroId)
		{
			bool result;
			try
			{
				queries.context.storage.writeLock = true;
				
				bool _tmp = this.subqueries.isHeroLocked(heroId);
				
				queries.context.storage.writeLock = false;
				result = _tmp;
			}
			catch (global::System.Exception _g)
			{
				global::haxe.lang.Exceptions.exception = _g;
				
				queries.context.storage.writeLock = false;
				throw;
			}
			
			return result;
		}
		
		
		/// <summary>
		/// Bool for defId from subqueries.canEnterEvent. It is separate from CanStartEvent, which
		/// returns a string.
		/// </summary>
		public virtual bool CanEnterEvent(string defId)
		{
			bool result;
			try
			{
				queries.context.storage.writeLock = true;
				
				bool _tmp = this.subqueries.canEnterEvent(defId);
				
				queries.context.storage.writeLock = false;
				result = _tmp;
			}
			catch (global::System.Exception _g)
			{
				global::haxe.lang.Exceptions.exception = _g;
				
				queries.context.storage.writeLock = false;
				throw;
			}
			
			return result;
		}
		
		
		/// <summary>
		/// Int for defId from subqueries.getRequiredLevel, returned without checks.
		/// </summary>
		public virtual int GetRequiredLevel(string defId)
		{
			int result;
			try
			{
				queries.context.storage.writeLock = true;
				
				int _tmp = this.subqueries.getRequiredLevel(defId);
				
				queries.context.storage.writeLock = false;
				result = _tmp;
			}
			catch (global::System.Exception _g)
			{
				global::haxe.lang.Exceptions.exception = _g;
				
				queries.context.storage.writeLock = false;
				throw;
			}
			
			return result;
		}
		
		
		/// <summary>
		/// Int count for defId, returned as is. It is not compared against
		/// GetTotalCellsCountInNpcChain here.
		/// </summary>
		public virtual int GetCompletedCellsCountInNpcChain(string defId)
		{
			int result;
			try
			{
				queries.context.storage.writeLock = true;
				
				int _tmp = this.subqueries.getCompletedCellsCountInNpcChain(defId);
				
				queries.context.storage.writeLock = false;
				result = _tmp;
			}
			catch (global::System.Exception _g)
			{
				global::haxe.lang.Exceptions.exception = _g;
				
				queries.context.storage.writeLock = false;
				throw;
			}
			
			return result;
		}
		
		
		/// <summary>
		/// Bool for defId from its own subqueries call. It is not derived from the two cell counts
		/// in this class.
		/// </summary>
		public virtual bool AllCellsCompleted(string defId)
		{
			bool result;
			try
			{
				queries.context.storage.writeLock = true;
				
				bool _tmp = this.subqueries.allCellsCompleted(defId);
				
				queries.context.storage.writeLock = false;
				result = _tmp;
			}
			catch (global::System.Exception _g)
			{
				global::haxe.lang.Exceptions.exception = _g;
				
				queries.context.storage.writeLock = false;
				throw;
			}
			
			return result;
		}
		
		
		/// <summary>
		/// Int index for eventDefId. GetCurrentStage returns the stage object itself for the same
		/// key through a separate call.
		/// </summary>
		public virtual int GetCurrentStageIndex(string eventDefId)
		{
			int result;
			try
			{
				queries.context.storage.writeLock = true;
				
				int _tmp = this.subqueries.getCurrentStageIndex(eventDefId);
				
				queries.context.storage.writeLock = false;
				result = _tmp;
			}
			catch (global::System.Exception _g)
			{
				global::haxe.lang.Exceptions.exception = _g;
				
				queries.context.storage.writeLock = false;
				throw;
			}
			
			return result;
		}
		
		
		/// <summary>
		/// Wraps the raw stage object in NpcChainStage; null stays null.
		/// </summary>
		public virtual global::lanvetor.rambo.defData.NpcChainStage GetCurrentStage(string eventDefId)
		{
			object result = default(object);
			try
			{
				queries.context.storage.writeLock = true;
				
				object _tmp = this.subqueries.getCurrentStage(eventDefId);
				
				queries.context.storage.writeLock = false;
				result = _tmp;
			}
			catch (global::System.Exception _g)
			{
				global::haxe.lang.Exceptions.exception = _g;
				
				queries.context.storage.writeLock = false;
				throw;
			}
			
			if (result != default(object))
			{
				return new global::lanvetor.rambo.defData.NpcChainStage(result);
			}
			else
			{
				return default(global::lanvetor.rambo.defData.NpcChainStage);
			}
		}
		
		
		/// <summary>
		/// Wraps the raw object from subqueries.getCurrentDifficulty in NpcChainDifficulty; null
		/// stays null.
		/// </summary>
		public virtual global::lanvetor.rambo.defData.NpcChainDifficulty GetCurrentDifficulty(string eventDefId)
		{
			object result = default(object);
			try
			{
				queries.context.storage.writeLock = true;
				
				object _tmp = this.subqueries.getCurrentDifficulty(eventDefId);
				
				queries.context.storage.writeLock = false;
				result = _tmp;
			}
			catch (global::System.Exception _g)
			{
				global::haxe.lang.Exceptions.exception = _g;
				
				queries.context.storage.writeLock = false;
				throw;
			}
			
			if (result != default(object))
			{
				return new global::lanvetor.rambo.defData.NpcChainDifficulty(result);
			}
			else
			{
				return default(global::lanvetor.rambo.defData.NpcChainDifficulty);
			}
		}
		
		
		/// <summary>
		/// Copies the haxe Array from subqueries.getAvailableUnits into a newly allocated string
		/// array; a null result stays null.
		/// </summary>
		public virtual string[] GetAvailableUnits(string defId)
		{
			{
				global::haxe.root.Array result;
				try
				{
					queries.context.storage.writeLock = true;
					
					global::haxe.root.Array _tmp = this.subqueries.getAvailableUnits(defId);
					
					queries.context.storage.writeLock = false;
					result = _tmp;
				}
				catch (global::System.Exception _g)
				{
					global::haxe.lang.Exceptions.exception = _g;
					
					queries.context.storage.writeLock = false;
					throw;
				}
				
				// Copying happens after the try, so a conversion failure here is not recorded in
				// haxe.lang.Exceptions.exception and finds the flag already cleared.
				if (result != default(global::haxe.root.Array))
				{
					global::haxe.root.Array @this = result;
					int len = @this.length;
					// Sized from length before the loop, so an empty haxe array gives an empty
					// string array, not null.
					string[] tmp = new string[len];
					// Walks backwards with a post-decrement test. For length 3 the body sees len
					// 2, then 1, then 0, and the loop stops when the test reads 0, so each slot is
					// filled at its own index and order is kept.
					while (len-- > 0)
					{
						// Each element goes through Runtime.toString, so non-string elements are
						// stored in their string form.
						tmp[len] = global::haxe.lang.Runtime.toString(@this.__get(len));
					}
					
					{
						return tmp;
					}
				}
				else
				{
					return default(string[]);
				}
			}
		}
		
		
		/// <summary>
		/// Same copy as GetAvailableUnits, taken from subqueries.getAvailableActions.
		/// </summary>
		public virtual string[] GetAvailableActions(string defId)
		{
			{
				global::haxe.root.Array result;
				try
				{
					queries.context.storage.writeLock = true;
					
					global::haxe.root.Array _tmp = this.subqueries.getAvailableActions(defId);
					
					queries.context.storage.writeLock = false;
					result = _tmp;
				}
				catch (global::System.Exception _g)
				{
					global::haxe.lang.Exceptions.exception = _g;
					
					queries.context.storage.writeLock = false;
					throw;
				}
				
				if (result != default(global::haxe.root.Array))
				{
					global::haxe.root.Array @this = result;
					int len = @this.length;
					string[] tmp = new string[len];
					while (len-- > 0)
					{
						tmp[len] = global::haxe.lang.Runtime.toString(@this.__get(len));
					}
					
					{
						return tmp;
					}
				}
				else
				{
					return default(string[]);
				}
			}
		}
		
		
		/// <summary>
		/// Same copy, taken from subqueries.getForbiddenActions. It is a separate list, not
		/// computed from GetAvailableActions here.
		/// </summary>
		public virtual string[] GetForbiddenActions(string defId)
		{
			{
				global::haxe.root.Array result;
				try
				{
					queries.context.storage.writeLock = true;
					
					global::haxe.root.Array _tmp = this.subqueries.getForbiddenActions(defId);
					
					queries.context.storage.writeLock = false;
					result = _tmp;
				}
				catch (global::System.Exception _g)
				{
					global::haxe.lang.Exceptions.exception = _g;
					
					queries.context.storage.writeLock = false;
					throw;
				}
				
				if (result != default(global::haxe.root.Array))
				{
					global::haxe.root.Array @this = result;
					int len = @this.length;
					string[] tmp = new string[len];
					while (len-- > 0)
					{
						tmp[len] = global::haxe.lang.Runtime.toString(@this.__get(len));
					}
					
					{
						return tmp;
					}
				}
				else
				{
					return default(string[]);
				}
			}
		}
		
		
		/// <summary>
		/// Passes defId and army through; the bool comes back unchanged.
		/// </summary>
		public virtual bool CanUseUnit(string defId, string army)
		{
			bool result;
			try
			{
				queries.context.storage.writeLock = true;
				
				bool _tmp = this.subqueries.canUseUnit(defId, army);
				
				queries.context.storage.writeLock = false;
				result = _tmp;
			}
			catch (global::System.Exception _g)
			{
				global::haxe.lang.Exceptions.exception = _g;
				
				queries.context.storage.writeLock = false;
				throw;
			}
			
			return result;
		}
		
		
		/// <summary>
		/// Passes defId and action through. GetAvailableActions and GetForbiddenActions are not
		/// consulted here.
		/// </summary>
		public virtual bool CanUseAction(string defId, string action)
		{
			bool result;
			try
			{
				queries.context.storage.writeLock = true;
				
				bool _tmp = this.subqueries.canUseAction(defId, action);
				
				queries.context.storage.writeLock = false;
				result = _tmp;
			}
			catch (global::System.Exception _g)
			{
				global::haxe.lang.Exceptions.exception = _g;
				
				queries.context.storage.writeLock = false;
				throw;
			}
			
			return result;
		}
		
		
		/// <summary>
		/// Turns the reflected object from subqueries.checkHeroes into a Dictionary from int to
		/// string; null stays null.
		/// </summary>
		public virtual global::System.Collections.Generic.Dictionary<int, string> CheckHeroes(string defId)
		{
			object result = default(object);
			try
			{
				queries.context.storage.writeLock = true;
				
				object _tmp = this.subqueries.checkHeroes(defId);
				
				queries.context.storage.writeLock = false;
				result = _tmp;
			}
			catch (global::System.Exception _g)
			{
				global::haxe.lang.Exceptions.exception = _g;
				
				queries.context.storage.writeLock = false;
				throw;
			}
			
			if (result != default(object))
			{
				object @this = result;
				global::System.Collections.Generic.Dictionary<int, string> dict = new global::System.Collections.Generic.Dictionary<int, string>();
				int index = 0;
				// Keys come from the object's field names, which are strings, so each must be
				// parsed back to an int.
				global::haxe.root.Array fields = global::haxe.root.Reflect.fields(@this);
				while (index < fields.length)
				{
					string key = global::haxe.lang.Runtime.toString(fields.__get(index));
					index++;
					// Each name is parsed with Std.parseInt, and the value is read with
					// Reflect.field and Runtime.toString. Two names that parse to the same int
					// make Dictionary.Add throw ArgumentException, outside the try.
					dict.Add(global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(key)), global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.@field(@this, key)));
				}
				
				return dict;
			}
			else
			{
				return default(global::System.Collections.Generic.Dictionary<int, string>);
			}
		}
		
		
		/// <summary>
		/// Wraps the raw object from subqueries.tryGetEvent in ChainEvent; null stays null.
		/// </summary>
		public virtual global::lanvetor.rambo.gameData.ChainEvent TryGetEvent(string defId)
		{
			object result = default(object);
			try
			{
				queries.context.storage.writeLock = true;
				
				object _tmp = this.subqueries.tryGetEvent(defId);
				
				queries.context.storage.writeLock = false;
				result = _tmp;
			}
			catch (global::System.Exception _g)
			{
				global::haxe.lang.Exceptions.exception = _g;
				
				queries.context.storage.writeLock = false;
				throw;
			}
			
			if (result != default(object))
			{
				return new global::lanvetor.rambo.gameData.ChainEvent(result);
			}
			else
			{
				return default(global::lanvetor.rambo.gameData.ChainEvent);
			}
		}
		
		
		/// <summary>
		/// Same wrapping as TryGetEvent. The two differ here only in which subqueries method they
		/// call.
		/// </summary>
		public virtual global::lanvetor.rambo.gameData.ChainEvent GetChainEvent(string defId)
		{
			object result = default(object);
			try
			{
				queries.context.storage.writeLock = true;
				
				object _tmp = this.subqueries.getChainEvent(defId);
				
				queries.context.storage.writeLock = false;
				result = _tmp;
			}
			catch (global::System.Exception _g)
			{
				global::haxe.lang.Exceptions.exception = _g;
				
				queries.context.storage.writeLock = false;
				throw;
			}
			
			if (result != default(object))
			{
				return new global::lanvetor.rambo.gameData.ChainEvent(result);
			}
			else
			{
				return default(global::lanvetor.rambo.gameData.ChainEvent);
			}
		}
		
		
		/// <summary>
		/// Wraps the raw object from subqueries.getEventScore in NpcChainScore; null stays null.
		/// </summary>
		public virtual global::lanvetor.rambo.gameData.NpcChainScore GetEventScore(string defId)
		{
			object result = default(object);
			try
			{
				queries.context.storage.writeLock = true;
				
				object _tmp = this.subqueries.getEventScore(defId);
				
				queries.context.storage.writeLock = false;
				result = _tmp;
			}
			catch (global::System.Exception _g)
			{
				global::haxe.lang.Exceptions.exception = _g;
				
				queries.context.storage.writeLock = false;
				throw;
			}
			
			if (result != default(object))
			{
				return new global::lanvetor.rambo.gameData.NpcChainScore(result);
			}
			else
			{
				return default(global::lanvetor.rambo.gameData.NpcChainScore);
			}
		}
		
		
		/// <summary>
		/// No-argument version of the array copy used by GetAvailableUnits. An empty result gives
		/// an empty array, and null stays null.
		/// </summary>
		public virtual string[] GetEventKeys()
		{
			{
				global::haxe.root.Array result;
				try
				{
					queries.context.storage.writeLock = true;
					
					global::haxe.root.Array _tmp = this.subqueries.getEventKeys();
					
					queries.context.storage.writeLock = false;
					result = _tmp;
				}
				catch (global::System.Exception _g)
				{
					global::haxe.lang.Exceptions.exception = _g;
					
					queries.context.storage.writeLock = false;
					throw;
				}
				
				if (result != default(global::haxe.root.Array))
				{
					global::haxe.root.Array @this = result;
					int len = @this.length;
					string[] tmp = new string[len];
					while (len-- > 0)
					{
						tmp[len] = global::haxe.lang.Runtime.toString(@this.__get(len));
					}
					
					{
						return tmp;
					}
				}
				else
				{
					return default(string[]);
				}
			}
		}
		
		
		/// <summary>
		/// Bool from subqueries.hasEvent. GetChainEvent and TryGetEvent make their own calls and do
		/// not consult it.
		/// </summary>
		public virtual bool HasEvent(string defId)
		{
			bool result;
			try
			{
				queries.context.storage.writeLock = true;
				
				bool _tmp = this.subqueries.hasEvent(defId);
				
				queries.context.storage.writeLock = false;
				result = _tmp;
			}
			catch (global::System.Exception _g)
			{
				global::haxe.lang.Exceptions.exception = _g;
				
				queries.context.storage.writeLock = false;
				throw;
			}
			
			return result;
		}
		
		
		/// <summary>
		/// Bool for defId from subqueries.isNightmareEvent, returned unchanged.
		/// </summary>
		public virtual bool IsNightmareEvent(string defId)
		{
			bool result;
			try
			{
				queries.context.storage.writeLock = true;
				
				bool _tmp = this.subqueries.isNightmareEvent(defId);
				
				queries.context.storage.writeLock = false;
				result = _tmp;
			}
			catch (global::System.Exception _g)
			{
				global::haxe.lang.Exceptions.exception = _g;
				
				queries.context.storage.writeLock = false;
				throw;
			}
			
			return result;
		}
		
		
		/// <summary>
		/// Bool for defId from its own subqueries call. It is not derived from IsEventStarted here.
		/// </summary>
		public virtual bool IsNightmareStarted(string defId)
		{
			bool result;
			try
			{
				queries.context.storage.writeLock = true;
				
				bool _tmp = this.subqueries.isNightmareStarted(defId);
				
				queries.context.storage.writeLock = false;
				result = _tmp;
			}
			catch (global::System.Exception _g)
			{
				global::haxe.lang.Exceptions.exception = _g;
				
				queries.context.storage.writeLock = false;
				throw;
			}
			
			return result;
		}
		
		
		/// <summary>
		/// Builds a Dictionary from int to NpcChainCell out of the reflected object from
		/// subqueries.getChainDef, with one entry per field; null stays null.
		/// </summary>
		public virtual global::System.Collections.Generic.Dictionary<int, global::lanvetor.rambo.defData.NpcChainCell> GetChainDef(string defId)
		{
			object result = default(object);
			try
			{
				queries.context.storage.writeLock = true;
				
				object _tmp = this.subqueries.getChainDef(defId);
				
				queries.context.storage.writeLock = false;
				result = _tmp;
			}
			catch (global::System.Exception _g)
			{
				global::haxe.lang.Exceptions.exception = _g;
				
				queries.context.storage.writeLock = false;
				throw;
			}
			
			if (result != default(object))
			{
				object @this = result;
				global::System.Collections.Generic.Dictionary<int, global::lanvetor.rambo.defData.NpcChainCell> dict = new global::System.Collections.Generic.Dictionary<int, global::lanvetor.rambo.defData.NpcChainCell>();
				int index = 0;
				global::haxe.root.Array fields = global::haxe.root.Reflect.fields(@this);
				while (index < fields.length)
				{
					string key = global::haxe.lang.Runtime.toString(fields.__get(index));
					index++;
					// Field names are parsed to int keys, and each field value is wrapped in a new
					// NpcChainCell. Duplicate parsed keys make Add throw after the flag is already
					// cleared.
					dict.Add(global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(key)), new global::lanvetor.rambo.defData.NpcChainCell(global::haxe.root.Reflect.@field(@this, key)));
				}
				
				return dict;
			}
			else
			{
				return default(global::System.Collections.Generic.Dictionary<int, global::lanvetor.rambo.defData.NpcChainCell>);
			}
		}
		
		
		/// <summary>
		/// Wraps the raw object in NpcChainRestrictionRecord; null stays null.
		/// </summary>
		public virtual global::lanvetor.rambo.defData.NpcChainRestrictionRecord GetEventBattleRestriction(string defId)
		{
			object result = default(object);
			try
			{
				queries.context.storage.writeLock = true;
				
				object _tmp = this.subqueries.getEventBattleRestriction(defId);
				
				queries.context.storage.writeLock = false;
				result = _tmp;
			}
			catch (global::System.Exception _g)
			{
				global::haxe.lang.Exceptions.exception = _g;
				
				queries.context.storage.writeLock = false;
				throw;
			}
			
			if (result != default(object))
			{
				return new global::lanvetor.rambo.defData.NpcChainRestrictionRecord(result);
			}
			else
			{
				return default(global::lanvetor.rambo.defData.NpcChainRestrictionRecord);
			}
		}
		
		
		/// <summary>
		/// The caller supplies timeNow, which is passed through with defId. The answer depends on
		/// that argument; no clock is read here.
		/// </summary>
		public virtual double GetNextSpawnTime(string defId, double timeNow)
		{
			double result;
			try
			{
				queries.context.storage.writeLock = true;
				
				double _tmp = this.subqueries.getNextSpawnTime(defId, timeNow);
				
				queries.context.storage.writeLock = false;
				result = _tmp;
			}
			catch (global::System.Exception _g)
			{
				global::haxe.lang.Exceptions.exception = _g;
				
				queries.context.storage.writeLock = false;
				throw;
			}
			
			return result;
		}
		
		
		/// <summary>
		/// Wraps the raw object in NpcChainsConsumableRecordDef; null stays null.
		/// </summary>
		public virtual global::lanvetor.rambo.defData.NpcChainsConsumableRecordDef GetConsumablesDef(string defId)
		{
			object result = default(object);
			try
			{
				queries.context.storage.writeLock = true;
				
				object _tmp = this.subqueries.getConsumablesDef(defId);
				
				queries.context.storage.writeLock = false;
				result = _tmp;
			}
			catch (global::System.Exception _g)
			{
				global::haxe.lang.Exceptions.exception = _g;
				
				queries.context.storage.writeLock = false;
				throw;
			}
			
			if (result != default(object))
			{
				return new global::lanvetor.rambo.defData.NpcChainsConsumableRecordDef(result);
			}
			else
			{
				return default(global::lanvetor.rambo.defData.NpcChainsConsumableRecordDef);
			}
		}
		
		
		/// <summary>
		/// Int for defId from subqueries.getRecoveryPacksNumber, returned as is.
		/// </summary>
		public virtual int GetRecoveryPacksNumber(string defId)
		{
			int result;
			try
			{
				queries.context.storage.writeLock = true;
				
				int _tmp = this.subqueries.getRecoveryPacksNumber(defId);
				
				queries.context.storage.writeLock = false;
				result = _tmp;
			}
			catch (global::System.Exception _g)
			{
				global::haxe.lang.Exceptions.exception = _g;
				
				queries.context.storage.writeLock = false;
				throw;
			}
			
			return result;
		}
		
		
		/// <summary>
		/// Int for defId from subqueries.getRecoveryPacksCapacity. No comparison with
		/// GetRecoveryPacksNumber is made here.
		/// </summary>
		public virtual int GetRecoveryPacksCapacity(string defId)
		{
			int result;
			try
			{
				queries.context.storage.writeLock = true;
				
				int _tmp = this.subqueries.getRecoveryPacksCapacity(defId);
				
				queries.context.storage.writeLock = false;
				result = _tmp;
			}
			catch (global::System.Exception _g)
			{
				global::haxe.lang.Exceptions.exception = _g;
				
				queries.context.storage.writeLock = false;
				throw;
			}
			
			return result;
		}
		
		
		/// <summary>
		/// Int for defId from subqueries.getReallRecoverCost, returned as is.
		/// </summary>
		public virtual int GetReallRecoverCost(string defId)
		{
			int result;
			try
			{
				queries.context.storage.writeLock = true;
				
				int _tmp = this.subqueries.getReallRecoverCost(defId);
				
				queries.context.storage.writeLock = false;
				result = _tmp;
			}
			catch (global::System.Exception _g)
			{
				global::haxe.lang.Exceptions.exception = _g;
				
				queries.context.storage.writeLock = false;
				throw;
			}
			
			return result;
		}
		
		
		/// <summary>
		/// Takes only a time value and returns a double. With no defId, the answer does not depend
		/// on any particular event here.
		/// </summary>
		public virtual double GetNextDayStart(double time)
		{
			double result;
			try
			{
				queries.context.storage.writeLock = true;
				
				double _tmp = this.subqueries.getNextDayStart(time);
				
				queries.context.storage.writeLock = false;
				result = _tmp;
			}
			catch (global::System.Exception _g)
			{
				global::haxe.lang.Exceptions.exception = _g;
				
				queries.context.storage.writeLock = false;
				throw;
			}
			
			return result;
		}
		
		
		/// <summary>
		/// Its parameter is named id rather than defId. Wraps the raw object in EventParameters,
		/// with null staying null.
		/// </summary>
		public virtual global::lanvetor.rambo.defData.EventParameters GetEventParameters(string id)
		{
			object result = default(object);
			try
			{
				queries.context.storage.writeLock = true;
				
				object _tmp = this.subqueries.getEventParameters(id);
				
				queries.context.storage.writeLock = false;
				result = _tmp;
			}
			catch (global::System.Exception _g)
			{
				global::haxe.lang.Exceptions.exception = _g;
				
				queries.context.storage.writeLock = false;
				throw;
			}
			
			if (result != default(object))
			{
				return new global::lanvetor.rambo.defData.EventParameters(result);
			}
			else
			{
				return default(global::lanvetor.rambo.defData.EventParameters);
			}
		}
		
		
		/// <summary>
		/// Double for defId from subqueries.getEventDuration, returned without conversion.
		/// </summary>
		public virtual double GetEventDuration(string defId)
		{
			double result;
			try
			{
				queries.context.storage.writeLock = true;
				
				double _tmp = this.subqueries.getEventDuration(defId);
				
				queries.context.storage.writeLock = false;
				result = _tmp;
			}
			catch (global::System.Exception _g)
			{
				global::haxe.lang.Exceptions.exception = _g;
				
				queries.context.storage.writeLock = false;
				throw;
			}
			
			return result;
		}
		
		
		/// <summary>
		/// Returns a nullable double, so a null raw result stays distinct from every number,
		/// including 0.
		/// </summary>
		public virtual global::System.Nullable<double> GetNextChainStartTime(double time)
		{
			{
				object source;
				try
				{
					queries.context.storage.writeLock = true;
					
					object _tmp = this.subqueries.getNextChainStartTime(time);
					
					queries.context.storage.writeLock = false;
					source = _tmp;
				}
				catch (global::System.Exception _g)
				{
					global::haxe.lang.Exceptions.exception = _g;
					
					queries.context.storage.writeLock = false;
					throw;
				}
				
				if (source != default(object))
				{
					return (global::System.Nullable<double>) global::haxe.lang.Runtime.toDouble(source);
				}
				else
				{
					// A null raw result gives a Nullable with no value, so callers must check
					// HasValue before reading it.
					return default(global::System.Nullable<double>);
				}
			}
		}
		
		
		/// <summary>
		/// Double for defId from subqueries.getEventEndTime. It is separate from GetEventFinishTime
		/// and GetChainEndTime.
		/// </summary>
		public virtual double GetEventEndTime(string defId)
		{
			double result;
			try
			{
				queries.context.storage.writeLock = true;
				
				double _tmp = this.subqueries.getEventEndTime(defId);
				
				queries.context.storage.writeLock = false;
				result = _tmp;
			}
			catch (global::System.Exception _g)
			{
				global::haxe.lang.Exceptions.exception = _g;
				
				queries.context.storage.writeLock = false;
				throw;
			}
			
			return result;
		}
		
		
		/// <summary>
		/// String for defId from subqueries.getGroupIdentifier; null passes through as null.
		/// </summary>
		public virtual string GetGroupIdentifier(string defId)
		{
			{
				string source;
				try
				{
					queries.context.storage.writeLock = true;
					
					string _tmp = this.subqueries.getGroupIdentifier(defId);
					
					queries.context.storage.writeLock = false;
					source = _tmp;
				}
				catch (global::System.Exception _g)
				{
					global::haxe.lang.Exceptions.exception = _g;
					
					queries.context.storage.writeLock = false;
					throw;
				}
				
				if (source != default(string))
				{
					return source;
				}
				else
				{
					return default(string);
				}
			}
		}
		
		
	}
}
