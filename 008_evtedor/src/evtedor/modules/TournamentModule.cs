/*
 * Drives a player's tournament cycle over the shared record at self.tournament in DataStorage,
 * with limits and league tables read from DefStorage under the tournament key.
 * processTournamentStart makes sure the record exists. It then either asks the server to start a
 * tournament for a clan member or calls startTournament, which queues a tournamentStart service
 * request when no current tournament is stored. setCurrentTournament stores the tournament that
 * comes back and applyScore adds to it. tickTournamentEnd requests the standings and endTournament
 * records them. receiveTournamentReward pays out by position, moves the league, ages and refreshes
 * the opponent excludes, clears current and starts the next round.
 */
using System;

namespace evtedor.modules {
	/// <summary>
	/// Holds no tournament state of its own beyond the eight collaborators; all tournament state
	/// lives in storage.data, so every method re-reads self from storage instead of keeping it in a
	/// field.
	/// </summary>
	public class TournamentModule : global::haxe.lang.HxObject {
		/// <summary>
		/// Leaves every dependency field null; the fields have to be assigned afterwards, for
		/// example through __hx_setField, before any tournament method runs, since each method
		/// dereferences them.
		/// </summary>
		public TournamentModule(global::haxe.lang.EmptyObject empty) {
		}
		
		/// <summary>
		/// Delegates all assignment to the static initializer below. The two TransactionManager
		/// arguments have separate roles: serverCommands carries ExecuteServerCommand changes and
		/// services carries CreateService requests.
		/// </summary>
		public TournamentModule(global::evtedor.core.DataStorage storage, global::evtedor.core.DefStorage defs, global::evtedor.core.TransactionManager serverCommands, global::evtedor.CommandEvents commandEvents, global::evtedor.modules.PlayerModule player, global::evtedor.core.TransactionManager services, global::evtedor.modules.chests.ChestsModule chests, global::evtedor.modules.TimeZoneModule timeZone) {
			unchecked {
				global::evtedor.modules.TournamentModule.__hx_ctor_rambo_modules_TournamentModule(this, storage, defs, serverCommands, commandEvents, player, services, chests, timeZone);
			}
		}
		
		
		
		/// <summary>
		/// Stores each argument unchanged in the matching field; no argument is checked for null
		/// here, so a null dependency only surfaces when a method first uses it.
		/// </summary>
		protected static void __hx_ctor_rambo_modules_TournamentModule(global::evtedor.modules.TournamentModule __hx_this, global::evtedor.core.DataStorage storage, global::evtedor.core.DefStorage defs, global::evtedor.core.TransactionManager serverCommands, global::evtedor.CommandEvents commandEvents, global::evtedor.modules.PlayerModule player, global::evtedor.core.TransactionManager services, global::evtedor.modules.chests.ChestsModule chests, global::evtedor.modules.TimeZoneModule timeZone) {
			unchecked {
				__hx_this.storage = storage;
				__hx_this.defs = defs;
				__hx_this.serverCommands = serverCommands;
				__hx_this.commandEvents = commandEvents;
				__hx_this.player = player;
				__hx_this.services = services;
				__hx_this.chests = chests;
				__hx_this.timeZone = timeZone;
			}
		}
		
		
		/// <summary>
		/// Live game data; every method navigates storage.data.self by name and writes back through
		/// _set and _delete with a key path such as self, tournament, current.
		/// </summary>
		public global::evtedor.core.DataStorage storage;
		
		/// <summary>
		/// Read-only tunables under the tournament key: minPlayerLevel, timeOffset, leagues, the
		/// promote and relegate percent thresholds, excludeCooldown and maxExcludes.
		/// </summary>
		public global::evtedor.core.DefStorage defs;
		
		/// <summary>
		/// Receives the startTournament server command that processTournamentStart pushes for
		/// players who have a clanId.
		/// </summary>
		public global::evtedor.core.TransactionManager serverCommands;
		
		/// <summary>
		/// Collects the FinishTournament event raised by endTournament.
		/// </summary>
		public global::evtedor.CommandEvents commandEvents;
		
		public global::evtedor.modules.PlayerModule player;
		
		/// <summary>
		/// Receives the tournamentStart and tournamentEnd CreateService requests addressed to the
		/// current user id.
		/// </summary>
		public global::evtedor.core.TransactionManager services;
		
		public global::evtedor.modules.chests.ChestsModule chests;
		
		public global::evtedor.modules.TimeZoneModule timeZone;
		
		/// <summary>
		/// Entry point for starting a round, also called at the end of receiveTournamentReward. A
		/// player below defs tournament.minPlayerLevel gets nothing: no record is created and no
		/// request is queued. For example, minPlayerLevel 5 and current level 4 returns at once.
		/// </summary>
		public virtual void processTournamentStart(double time) {
			unchecked {
				int minPlayerLevel = global::haxe.lang.Runtime.toInt(this.defs._get(new global::haxe.root.Array(new object[]{((string) ("tournament") ), ((string) ("minPlayerLevel") )})));
				if ((this.player.getCurrentLevel() < minPlayerLevel)) {
					return;
				}
				
				object self = global::haxe.lang.Runtime.getField(((object) (this.storage.data) ), ((string) ("self") ), 1280347020, true);
				object tournament = ((self != null) ? global::haxe.lang.Runtime.getField(self, ((string) ("tournament") ), 1585520105, true) : null);
				// First run for this player. The new record holds an empty excludes object and the
				// numbers 0 and -1, which other methods read as league and
				// maxLeagueRewardReceived, so a first promotion from league 0 counts as new (-1 <
				// 0) and can pay firstPromote.
				if ((tournament == null)) {
					object emptyExcludes = new global::haxe.lang.DynamicObject(new int[0], new object[0], new int[0], new double[0]);
					tournament = new global::haxe.lang.DynamicObject(new int[]{557072473}, new object[]{emptyExcludes}, new int[]{376426415, 617192579}, new double[]{0d, -1d});
					this.storage._set(new global::haxe.root.Array(new object[]{((string) ("self") ), ((string) ("tournament") )}), ((object) (tournament) ));
				}
				else if ((global::haxe.lang.Runtime.getField(tournament, ((string) ("excludes") ), 557072473, true) == null)) {
					// An existing record lacking excludes gets an empty object, so the exclude
					// bookkeeping has a place to write.
					this.storage._set(new global::haxe.root.Array(new object[]{((string) ("self") ), ((string) ("tournament") ), ((string) ("excludes") )}), ((object) (new global::haxe.lang.DynamicObject(new int[0], new object[0], new int[0], new double[0])) ));
				}
				
				{
					object self1 = global::haxe.lang.Runtime.getField(((object) (this.storage.data) ), ((string) ("self") ), 1280347020, true);
					// A non-null clanId routes the start to the server with the time; only players
					// without a clan go through startTournament with their own excludes.
					if ((((self1 != null) ? global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(self1, ((string) ("clanId") ), 84724049, true)) : null) != null)) {
						this.serverCommands.changes.push(global::evtedor.core.Change.ExecuteServerCommand(((string) ("startTournament") ), new global::haxe.root.Array(new object[]{time})));
					}
					else {
						object excludes = global::haxe.lang.Runtime.getField(tournament, ((string) ("excludes") ), 557072473, true);
						if ((excludes == null)) {
							throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/TournamentModule.hx:36: characters 46-76)");
						}
						
						// Passes a copy of the exclude keys, the opponent ids still on cooldown,
						// in orderedKeys order; the remaining counts stay behind in storage.
						this.startTournament(time, ((global::haxe.root.Array) (global::evtedor.core.CopyObject.copyObjectDynamic(global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(excludes))) ));
					}
				}
			}
		}
		
		
		/// <summary>
		/// Requires self.tournament to exist and throws otherwise. It does nothing while a current
		/// tournament is stored, so a call made before the previous round is cleared queues no
		/// second request.
		/// </summary>
		public virtual void startTournament(double time, global::haxe.root.Array excludes) {
			unchecked {
				object self = global::haxe.lang.Runtime.getField(((object) (this.storage.data) ), ((string) ("self") ), 1280347020, true);
				object storedTournament = ((self != null) ? global::haxe.lang.Runtime.getField(self, ((string) ("tournament") ), 1585520105, true) : null);
				object tournament = null;
				if ((storedTournament != null)) {
					tournament = storedTournament;
				}
				else {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/TournamentModule.hx:40: characters 30-65)");
				}
				
				if ((global::haxe.lang.Runtime.getField(((object) (tournament) ), ((string) ("current") ), 1273207865, true) == null)) {
					object selfForOffset = global::haxe.lang.Runtime.getField(((object) (this.storage.data) ), ((string) ("self") ), 1280347020, true);
					object tzOffset = ((selfForOffset != null) ? global::haxe.lang.Runtime.getField(selfForOffset, ((string) ("tzOffset") ), 1357535673, true) : null);
					// tzOffset falls back to 0 when the player has none. It is passed together
					// with the time argument and the defs timeOffset to TimeZoneModule.getWeekEnd
					// to compute the end value sent with the request.
					double timeOffset = global::haxe.lang.Runtime.toDouble(this.defs._get(new global::haxe.root.Array(new object[]{((string) ("tournament") ), ((string) ("timeOffset") )})));
					global::evtedor.core.TransactionManager services = this.services;
					object selfForUser = global::haxe.lang.Runtime.getField(((object) (this.storage.data) ), ((string) ("self") ), 1280347020, true);
					string userId = ((selfForUser != null) ? global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(selfForUser, ((string) ("userId") ), 1106197254, true)) : null);
					if ((userId == null)) {
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/TournamentModule.hx:44: characters 59-90)");
					}
					
					int league = ((int) (global::haxe.lang.Runtime.getField_f(tournament, ((string) ("league") ), 376426415, true)) );
					double weekEnd = this.timeZone.getWeekEnd(time, ((tzOffset != null) ? global::haxe.lang.Runtime.toDouble(tzOffset) : 0d), timeOffset);
					object selfForParams = global::haxe.lang.Runtime.getField(((object) (this.storage.data) ), ((string) ("self") ), 1280347020, true);
					object paramsTzOffset = ((selfForParams != null) ? global::haxe.lang.Runtime.getField(selfForParams, ((string) ("tzOffset") ), 1357535673, true) : null);
					// The request parameters carry a boolean true, the excludes array, the stored
					// league, the computed week end and tzOffset read again, 0 when absent.
					services.changes.push(global::evtedor.core.Change.CreateService(((string) ("tournamentStart") ), ((string) ("user") ), userId, ((object) (new global::haxe.lang.DynamicObject(new int[]{5492832, 557072473}, new object[]{((object) (true) ), ((object) (excludes) )}, new int[]{376426415, 790726024, 1357535673}, new double[]{((double) (league) ), weekEnd, ((paramsTzOffset != null) ? global::haxe.lang.Runtime.toDouble(paramsTzOffset) : 0d)})) )));
				}
			}
		}
		
		
		/// <summary>
		/// Copies current.score into previousScore; with no current tournament it changes nothing,
		/// so receiveTournamentReward calls it before deleting current.
		/// </summary>
		public virtual void storePreviousScore() {
			unchecked {
				object self = global::haxe.lang.Runtime.getField(((object) (this.storage.data) ), ((string) ("self") ), 1280347020, true);
				object tournament = ((self != null) ? global::haxe.lang.Runtime.getField(self, ((string) ("tournament") ), 1585520105, true) : null);
				object current = ((tournament != null) ? global::haxe.lang.Runtime.getField(tournament, ((string) ("current") ), 1273207865, true) : null);
				if ((current != null)) {
					this.storage._set(new global::haxe.root.Array(new object[]{((string) ("self") ), ((string) ("tournament") ), ((string) ("previousScore") )}), ((object) (global::haxe.lang.Runtime.getField_f(current, ((string) ("score") ), 2027516754, true)) ));
				}
			}
		}
		
		
		/// <summary>
		/// Adds score to current.score and writes the sum back, e.g. stored 120 plus 35 gives 135,
		/// and negative values subtract. Without a current tournament the score is dropped. The sum
		/// is computed in an unchecked int context, so it wraps rather than throwing on overflow.
		/// </summary>
		public virtual void applyScore(int score) {
			unchecked {
				object self = global::haxe.lang.Runtime.getField(((object) (this.storage.data) ), ((string) ("self") ), 1280347020, true);
				object tournament = ((self != null) ? global::haxe.lang.Runtime.getField(self, ((string) ("tournament") ), 1585520105, true) : null);
				object current = ((tournament != null) ? global::haxe.lang.Runtime.getField(tournament, ((string) ("current") ), 1273207865, true) : null);
				if ((current != null)) {
					this.storage._set(new global::haxe.root.Array(new object[]{((string) ("self") ), ((string) ("tournament") ), ((string) ("current") ), ((string) ("score") )}), ((object) (((int) ((((int) (global::haxe.lang.Runtime.getField_f(current, ((string) ("score") ), 2027516754, true)) )) + score) )) ));
				}
			}
		}
		
		
		/// <summary>
		/// Accepts the tournament object sent back for a tournamentStart request. It throws when
		/// self.tournament is missing, because processTournamentStart creates that record before
		/// any request goes out. It seeds previousScore with 0 only when none is stored, then
		/// replaces current wholesale.
		/// </summary>
		public virtual void setCurrentTournament(object tournament) {
			unchecked {
				object self = global::haxe.lang.Runtime.getField(((object) (this.storage.data) ), ((string) ("self") ), 1280347020, true);
				if ((((self != null) ? global::haxe.lang.Runtime.getField(self, ((string) ("tournament") ), 1585520105, true) : null) == null)) {
					throw global::haxe.lang.HaxeException.wrap("Пришел сервис турнира, хотя его не запрашивали (иначе было бы установлено поле self.tournament)");
				}
				
				object self1 = global::haxe.lang.Runtime.getField(((object) (this.storage.data) ), ((string) ("self") ), 1280347020, true);
				object storedTournament = ((self1 != null) ? global::haxe.lang.Runtime.getField(self1, ((string) ("tournament") ), 1585520105, true) : null);
				if ((((storedTournament != null) ? global::haxe.lang.Runtime.getField(storedTournament, ((string) ("previousScore") ), 533561243, true) : null) == null)) {
					this.storage._set(new global::haxe.root.Array(new object[]{((string) ("self") ), ((string) ("tournament") ), ((string) ("previousScore") )}), ((object) (0) ));
				}
				
				this.storage._set(new global::haxe.root.Array(new object[]{((string) ("self") ), ((string) ("tournament") ), ((string) ("current") )}), ((object) (tournament) ));
			}
		}
		
		
		/// <summary>
		/// Asks for the final standings once a round is over. It throws when there is no current
		/// tournament, when time is still before current.endTime (an equal time passes), or when a
		/// result is already stored, so requests stop once endTournament has recorded a result.
		/// </summary>
		public virtual void tickTournamentEnd(double time) {
			unchecked {
				object self = global::haxe.lang.Runtime.getField(((object) (this.storage.data) ), ((string) ("self") ), 1280347020, true);
				object tournament = ((self != null) ? global::haxe.lang.Runtime.getField(self, ((string) ("tournament") ), 1585520105, true) : null);
				object storedCurrent = ((tournament != null) ? global::haxe.lang.Runtime.getField(tournament, ((string) ("current") ), 1273207865, true) : null);
				object current = null;
				if ((storedCurrent != null)) {
					current = storedCurrent;
				}
				else {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/TournamentModule.hx:83: characters 26-69)");
				}
				
				if ((time < global::haxe.lang.Runtime.getField_f(current, ((string) ("endTime") ), 790726024, true))) {
					throw global::haxe.lang.HaxeException.wrap("Время окончания турнира еще не пришло!");
				}
				
				if ((global::haxe.lang.Runtime.getField(current, ((string) ("result") ), 142895325, true) != null)) {
					throw global::haxe.lang.HaxeException.wrap("Позиция в турнире уже установлена!");
				}
				
				global::evtedor.core.TransactionManager services = this.services;
				object selfForUser = global::haxe.lang.Runtime.getField(((object) (this.storage.data) ), ((string) ("self") ), 1280347020, true);
				string userId = ((selfForUser != null) ? global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(selfForUser, ((string) ("userId") ), 1106197254, true)) : null);
				if ((userId == null)) {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/TournamentModule.hx:91: characters 53-84)");
				}
				
				// The current opponents list is forwarded as it is; the service params hold only
				// this array.
				global::haxe.root.Array opponents = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(current, ((string) ("opponents") ), 686403638, true)) );
				services.changes.push(global::evtedor.core.Change.CreateService(((string) ("tournamentEnd") ), ((string) ("user") ), userId, ((object) (new global::haxe.lang.DynamicObject(new int[]{686403638}, new object[]{((object) (opponents) )}, new int[0], new double[0])) )));
			}
		}
		
		
		/// <summary>
		/// Stores the standings as current.result (opponents, total, position) and raises
		/// FinishTournament. The result is written only if current exists, but the method still
		/// throws afterwards if the whole tournament record is missing.
		/// </summary>
		public virtual void endTournament(int position, int total, global::haxe.root.Array opponents) {
			unchecked {
				object self = global::haxe.lang.Runtime.getField(((object) (this.storage.data) ), ((string) ("self") ), 1280347020, true);
				object storedTournament = ((self != null) ? global::haxe.lang.Runtime.getField(self, ((string) ("tournament") ), 1585520105, true) : null);
				if ((((storedTournament != null) ? global::haxe.lang.Runtime.getField(storedTournament, ((string) ("current") ), 1273207865, true) : null) != null)) {
					this.storage._set(new global::haxe.root.Array(new object[]{((string) ("self") ), ((string) ("tournament") ), ((string) ("current") ), ((string) ("result") )}), ((object) (new global::haxe.lang.DynamicObject(new int[]{686403638}, new object[]{((object) (opponents) )}, new int[]{338842564, 1257939113}, new double[]{((double) (total) ), ((double) (position) )})) ));
				}
				
				object self1 = global::haxe.lang.Runtime.getField(((object) (this.storage.data) ), ((string) ("self") ), 1280347020, true);
				object tournament1 = ((self1 != null) ? global::haxe.lang.Runtime.getField(self1, ((string) ("tournament") ), 1585520105, true) : null);
				object tournament = null;
				if ((tournament1 != null)) {
					tournament = tournament1;
				}
				else {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/TournamentModule.hx:101: characters 26-61)");
				}
				
				object defTournament = this.defs._get(new global::haxe.root.Array(new object[]{((string) ("tournament") )}));
				bool promotedLeague = false;
				// promotedLeague stays false unless position divided by total is below
				// leaguePromoteMaxPositionPercent. In that case it takes the result of comparing
				// the stored league with the index of the last entry in the defs leagues list.
				if ((((double) (position) ) / ((double) (total) ) < global::haxe.lang.Runtime.getField_f(defTournament, ((string) ("leaguePromoteMaxPositionPercent") ), 1589326665, true))) {
					promotedLeague = (((int) (global::haxe.lang.Runtime.getField_f(tournament, ((string) ("league") ), 376426415, true)) )) >= (((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(defTournament, ((string) ("leagues") ), 191228388, true)) ).length - 1);
				}
				
				this.commandEvents.events.push(global::evtedor.Event.FinishTournament(promotedLeague));
			}
		}
		
		
		/// <summary>
		/// Pays out and closes the round whose result endTournament stored; it throws unless
		/// self.tournament, current and current.result all exist. It returns the reward definition
		/// that was paid, or null when the chosen bucket defines none.
		/// </summary>
		public virtual object receiveTournamentReward(double time) {
			unchecked {
				object self = global::haxe.lang.Runtime.getField(((object) (this.storage.data) ), ((string) ("self") ), 1280347020, true);
				object storedTournament = ((self != null) ? global::haxe.lang.Runtime.getField(self, ((string) ("tournament") ), 1585520105, true) : null);
				object tournament = null;
				if ((storedTournament != null)) {
					tournament = storedTournament;
				}
				else {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/TournamentModule.hx:113: characters 26-61)");
				}
				
				object current = global::haxe.lang.Runtime.getField(tournament, ((string) ("current") ), 1273207865, true);
				if ((current == null)) {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/TournamentModule.hx:114: characters 22-47)");
				}
				
				object result = global::haxe.lang.Runtime.getField(current, ((string) ("result") ), 142895325, true);
				if ((result == null)) {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/TournamentModule.hx:115: characters 22-42)");
				}
				
				object defTournament = this.defs._get(new global::haxe.root.Array(new object[]{((string) ("tournament") )}));
				object rankDef = global::haxe.lang.Runtime.getField(((object) (defTournament) ), ((string) ("leagues") ), 191228388, true);
				int index = ((int) (global::haxe.lang.Runtime.getField_f(tournament, ((string) ("league") ), 376426415, true)) );
				// leagueDef is the leagues entry at the stored league index, so the stored league
				// has to lie within the defs table.
				object leagueDef = ((global::haxe.root.Array) (rankDef) ).__get(index);
				// Position as a fraction of the field, e.g. position 3 of 20 gives 0.15. With
				// total 0 the double division yields infinity, or NaN when position is also 0; NaN
				// fails both threshold tests below and falls to stay.
				double percent = ((((double) (((int) (global::haxe.lang.Runtime.getField_f(result, ((string) ("position") ), 1257939113, true)) )) )) / ((double) (((int) (global::haxe.lang.Runtime.getField_f(result, ((string) ("total") ), 338842564, true)) )) ));
				object receivedReward = null;
				ResourceChangeReason reason = ResourceChangeReason.Tournament(((int) (global::haxe.lang.Runtime.getField_f(tournament, ((string) ("league") ), 376426415, true)) ), ((int) (global::haxe.lang.Runtime.getField_f(result, ((string) ("position") ), 1257939113, true)) ));
				int position = ((int) (global::haxe.lang.Runtime.getField_f(result, ((string) ("position") ), 1257939113, true)) );
				// Both reasons are built once and shared by every payout below: reason feeds
				// resource changes, while rewardReason feeds chests and holds only the position
				// under tournament.
				object rewardReason = new global::haxe.lang.DynamicObject(new int[]{1585520105}, new object[]{((object) (new global::haxe.lang.DynamicObject(new int[0], new object[0], new int[]{1257939113}, new double[]{((double) (position) )})) )}, new int[0], new double[0]);
				bool tournament_league_changed = false;
				// Three buckets: below the promote threshold, at or above the relegate threshold,
				// or in between. E.g. with thresholds 0.2 and 0.8, a fraction of 0.1 promotes,
				// 0.85 relegates and 0.5 stays.
				if ((percent < global::haxe.lang.Runtime.getField_f(defTournament, ((string) ("leaguePromoteMaxPositionPercent") ), 1589326665, true))) {
					object rewards = global::haxe.lang.Runtime.getField(((object) (leagueDef) ), ((string) ("rewards") ), 733865508, true);
					// maxLeagueRewardReceived tracks the highest league already paid on promotion.
					// Only a league above it can pay firstPromote, falling back to promote when
					// that league defines no firstPromote. E.g. maxLeagueRewardReceived 1 and
					// league 2 pays firstPromote and then stores 2.
					if ((((int) (global::haxe.lang.Runtime.getField_f(tournament, ((string) ("maxLeagueRewardReceived") ), 617192579, true)) )) < (((int) (global::haxe.lang.Runtime.getField_f(tournament, ((string) ("league") ), 376426415, true)) ))) {
						if ((global::haxe.lang.Runtime.getField(((object) (rewards) ), ((string) ("firstPromote") ), 557216176, true) != null)) {
							object firstPromote = global::haxe.lang.Runtime.getField(((object) (rewards) ), ((string) ("firstPromote") ), 557216176, true);
							if ((firstPromote == null)) {
								throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/TournamentModule.hx:129: characters 29-66)");
							}
							
							receivedReward = firstPromote;
							this.addTournamentReward(firstPromote, reason, time, rewardReason);
						}
						else {
							object promote = global::haxe.lang.Runtime.getField(((object) (rewards) ), ((string) ("promote") ), 2012109824, true);
							if ((promote != null)) {
								receivedReward = promote;
								this.addTournamentReward(promote, reason, time, rewardReason);
							}
						}
						
						// Recorded even when neither reward is defined, so the first-promotion
						// payout for this league is used up either way.
						this.storage._set(new global::haxe.root.Array(new object[]{((string) ("self") ), ((string) ("tournament") ), ((string) ("maxLeagueRewardReceived") )}), ((object) (global::haxe.lang.Runtime.getField_f(tournament, ((string) ("league") ), 376426415, true)) ));
					}
					else {
						object promote1 = global::haxe.lang.Runtime.getField(((object) (rewards) ), ((string) ("promote") ), 2012109824, true);
						if ((promote1 != null)) {
							receivedReward = promote1;
							this.addTournamentReward(promote1, reason, time, rewardReason);
						}
					}
					
					// The league rises only while it is below the last leagues index; in the top
					// league the promote reward is still paid, but the league and the changed flag
					// stay as they are.
					if ((((int) (global::haxe.lang.Runtime.getField_f(tournament, ((string) ("league") ), 376426415, true)) )) < (((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(((object) (defTournament) ), ((string) ("leagues") ), 191228388, true)) ).length - 1)) {
						this.storage._set(new global::haxe.root.Array(new object[]{((string) ("self") ), ((string) ("tournament") ), ((string) ("league") )}), ((object) (((int) ((((int) (global::haxe.lang.Runtime.getField_f(tournament, ((string) ("league") ), 376426415, true)) )) + 1) )) ));
						tournament_league_changed = true;
					}
				}
				else if ((percent >= global::haxe.lang.Runtime.getField_f(defTournament, ((string) ("leagueRelegateMinPositionPercent") ), 202123536, true))) {
					object relegate = global::haxe.lang.Runtime.getField(((object) (global::haxe.lang.Runtime.getField(((object) (leagueDef) ), ((string) ("rewards") ), 733865508, true)) ), ((string) ("relegate") ), 2060530935, true);
					if ((relegate != null)) {
						receivedReward = relegate;
						this.addTournamentReward(relegate, reason, time, rewardReason);
					}
					
					// League 0 is the floor: relegation there still pays relegate but keeps the
					// league and leaves the changed flag false.
					if ((((int) (global::haxe.lang.Runtime.getField_f(tournament, ((string) ("league") ), 376426415, true)) )) > 0) {
						this.storage._set(new global::haxe.root.Array(new object[]{((string) ("self") ), ((string) ("tournament") ), ((string) ("league") )}), ((object) (((int) ((((int) (global::haxe.lang.Runtime.getField_f(tournament, ((string) ("league") ), 376426415, true)) )) - 1) )) ));
						tournament_league_changed = true;
					}
				}
				else {
					object stay = global::haxe.lang.Runtime.getField(((object) (global::haxe.lang.Runtime.getField(((object) (leagueDef) ), ((string) ("rewards") ), 733865508, true)) ), ((string) ("stay") ), 1281090521, true);
					if ((stay != null)) {
						receivedReward = stay;
						this.addTournamentReward(stay, reason, time, rewardReason);
					}
				}
				
				// The order matters: updateExcludes reads current.result and storePreviousScore
				// reads current.score, both before current is deleted. processTournamentStart then
				// finds no current, so startTournament can queue the next request.
				this.updateExcludes(tournament_league_changed);
				this.storePreviousScore();
				this.storage._delete(new global::haxe.root.Array(new object[]{((string) ("self") ), ((string) ("tournament") ), ((string) ("current") )}));
				this.processTournamentStart(time);
				return receivedReward;
			}
		}
		
		
		/// <summary>
		/// Ages and refreshes the per-opponent cooldowns in self.tournament.excludes, which are
		/// keyed by opponent id with a count of rounds left. It throws unless the tournament
		/// record, current and current.result all exist.
		/// </summary>
		public virtual void updateExcludes(bool leagueChanged) {
			unchecked {
				object self = global::haxe.lang.Runtime.getField(((object) (this.storage.data) ), ((string) ("self") ), 1280347020, true);
				object storedTournament = ((self != null) ? global::haxe.lang.Runtime.getField(self, ((string) ("tournament") ), 1585520105, true) : null);
				object tournament = null;
				if ((storedTournament != null)) {
					tournament = storedTournament;
				}
				else {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/TournamentModule.hx:179: characters 26-61)");
				}
				
				object defTournament = this.defs._get(new global::haxe.root.Array(new object[]{((string) ("tournament") )}));
				object current = global::haxe.lang.Runtime.getField(((object) (tournament) ), ((string) ("current") ), 1273207865, true);
				if ((current == null)) {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/TournamentModule.hx:181: characters 22-47)");
				}
				
				object result = global::haxe.lang.Runtime.getField(((object) (current) ), ((string) ("result") ), 142895325, true);
				if ((result == null)) {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/TournamentModule.hx:182: characters 22-42)");
				}
				
				object storedExcludes = global::haxe.lang.Runtime.getField(((object) (tournament) ), ((string) ("excludes") ), 557072473, true);
				// An absent excludes object is treated as empty, so the ageing loop has nothing to
				// walk.
				object excludes = ((storedExcludes != null) ? storedExcludes : ((object) (new global::haxe.lang.DynamicObject(new int[0], new object[0], new int[0], new double[0])) ));
				{
					int keyIndex = 0;
					// The loop walks this key list, which is taken once before any writes.
					global::haxe.root.Array keys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(((object) (excludes) ));
					while ((keyIndex < keys.length)) {
						string k = global::haxe.lang.Runtime.toString(keys.__get(keyIndex));
						keyIndex = ((int) ((keyIndex + 1)) );
						// Every count drops by one per round, and an entry whose new count is 0 or
						// below is removed. E.g. {a: 2, b: 1} becomes {a: 1}.
						int cd = ((int) ((global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(((object) (excludes) ), ((string) (k) ))) - 1)) );
						if ((cd > 0)) {
							this.storage._set(new global::haxe.root.Array(new object[]{((string) ("self") ), ((string) ("tournament") ), ((string) ("excludes") ), ((string) (k) )}), ((object) (cd) ));
						}
						else {
							this.storage._delete(new global::haxe.root.Array(new object[]{((string) ("self") ), ((string) ("tournament") ), ((string) ("excludes") ), ((string) (k) )}));
						}
					}
				}
				
				// After the player's own league changed, no new opponents are added; only the
				// ageing above applies.
				if (leagueChanged) {
					return;
				}
				
				object selfForUser = global::haxe.lang.Runtime.getField(((object) (this.storage.data) ), ((string) ("self") ), 1280347020, true);
				string userId = ((selfForUser != null) ? global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(selfForUser, ((string) ("userId") ), 1106197254, true)) : null);
				if ((userId == null)) {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/TournamentModule.hx:197: characters 22-53)");
				}
				
				global::haxe.root.Array opponents = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(result, ((string) ("opponents") ), 686403638, true)) );
				if ((opponents != null)) {
					int excludeCooldown = ((int) (global::haxe.lang.Runtime.getField_f(defTournament, ((string) ("excludeCooldown") ), 1309159589, true)) );
					{
						int opponentIndex = 0;
						int opponentCount = opponents.length;
						while ((opponentIndex < opponentCount)) {
							int i = opponentIndex++;
							// The player's own id in the list is skipped, but its slot still
							// counts toward the index and the length used below.
							if ((global::haxe.lang.Runtime.toString(opponents.__get(i)) == userId)) {
								continue;
							}
							
							// The opponent's place in the result list is scaled by the list
							// length. E.g. with 10 opponents and thresholds 0.2 and 0.8, the first
							// two get 0.0 and 0.1 and the last two get 0.8 and 0.9. Those four get
							// excludeCooldown rounds, subject to the league checks below, and the
							// middle six get nothing.
							double positionPercent = ((((double) (i) )) / ((double) (opponents.length) ));
							if ((positionPercent < global::haxe.lang.Runtime.getField_f(defTournament, ((string) ("leaguePromoteMaxPositionPercent") ), 1589326665, true))) {
								// Top-placed opponents are excluded only while the player's league
								// is below the last leagues index, and bottom-placed ones only
								// while it is above 0.
								if ((((int) (global::haxe.lang.Runtime.getField_f(tournament, ((string) ("league") ), 376426415, true)) )) < (((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(defTournament, ((string) ("leagues") ), 191228388, true)) ).length - 1)) {
									this.storage._set(new global::haxe.root.Array(new object[]{((string) ("self") ), ((string) ("tournament") ), ((string) ("excludes") ), global::haxe.lang.Runtime.toString(opponents.__get(i))}), ((object) (excludeCooldown) ));
								}
							}
							else if ((positionPercent >= global::haxe.lang.Runtime.getField_f(defTournament, ((string) ("leagueRelegateMinPositionPercent") ), 202123536, true))) {
								if ((((int) (global::haxe.lang.Runtime.getField_f(tournament, ((string) ("league") ), 376426415, true)) )) > 0) {
									this.storage._set(new global::haxe.root.Array(new object[]{((string) ("self") ), ((string) ("tournament") ), ((string) ("excludes") ), global::haxe.lang.Runtime.toString(opponents.__get(i))}), ((object) (excludeCooldown) ));
								}
							}
						}
					}
				}
				
				// Re-reads the stored excludes because the writes above went through storage; at
				// this point the object has to exist or the method throws.
				object selfForExcludes = global::haxe.lang.Runtime.getField(((object) (this.storage.data) ), ((string) ("self") ), 1280347020, true);
				object tournamentForExcludes = ((selfForExcludes != null) ? global::haxe.lang.Runtime.getField(selfForExcludes, ((string) ("tournament") ), 1585520105, true) : null);
				object excludes1 = ((tournamentForExcludes != null) ? global::haxe.lang.Runtime.getField(tournamentForExcludes, ((string) ("excludes") ), 557072473, true) : null);
				if ((excludes1 != null)) {
					excludes = excludes1;
				}
				else {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/TournamentModule.hx:216: characters 20-64)");
				}
				
				int maxExcludes = ((int) (global::haxe.lang.Runtime.getField_f(defTournament, ((string) ("maxExcludes") ), 385501981, true)) );
				// excessExcludes is how many entries exceed defs maxExcludes; e.g. 5 entries with
				// maxExcludes 3 leave 2 to drop.
				int excessExcludes = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(((object) (excludes) )).length - maxExcludes;
				if ((excessExcludes > 0)) {
					global::haxe.root.Array keysToSort = ((global::haxe.root.Array) (global::evtedor.core.CopyObject.copyObjectDynamic(global::haxe.root.Reflect.fields(((object) (excludes) )))) );
					// Keys are sorted by the comparator below and the first excessExcludes of them
					// are deleted, so the entries closest to expiry go first. E.g. {a: 1, b: 3, c:
					// 3, d: 2, e: 3} with 2 to drop removes a and d.
					keysToSort.sort(new TournamentModule_updateExcludes_222__Fun(excludes));
					int sortedIndex = 0;
					while ((sortedIndex < keysToSort.length)) {
						this.storage._delete(new global::haxe.root.Array(new object[]{((string) ("self") ), ((string) ("tournament") ), ((string) ("excludes") ), global::haxe.lang.Runtime.toString(keysToSort.__get(sortedIndex++))}));
						excessExcludes--;
						if ((excessExcludes == 0)) {
							break;
						}
					}
				}
			}
		}
		
		
		/// <summary>
		/// Pays one reward definition. A chestId adds one chest of that id through ChestsModule
		/// with rewardReason, and a real value adds that amount of the real resource through
		/// PlayerModule with reason. A definition may carry both fields, one or neither.
		/// </summary>
		public virtual void addTournamentReward(object reward, ResourceChangeReason reason, double time, object rewardReason) {
			unchecked {
				string chestId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(((object) (reward) ), ((string) ("chestId") ), 499046652, true));
				if ((chestId != null)) {
					this.chests.addChests(chestId, time, 1, rewardReason);
				}
				
				object real = global::haxe.lang.Runtime.getField(((object) (reward) ), ((string) ("real") ), 1269255006, true);
				if ((real != null)) {
					this.player.addOneResource(((string) ("real") ), global::haxe.lang.Runtime.toInt(real), reason);
				}
			}
		}
		
		
		/// <summary>
		/// Dynamic field writes for the Haxe runtime: each case assigns one dependency selected by
		/// the hash argument and returns the value, and any other hash goes to the base object.
		/// </summary>
		public override object __hx_setField(string field, int hash, object value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1151917883:
					{
						this.storage = ((global::evtedor.core.DataStorage) (value) );
						return value;
					}
					
					
					case 1901733081:
					{
						this.timeZone = ((global::evtedor.modules.TimeZoneModule) (value) );
						return value;
					}
					
					
					case 974865042:
					{
						this.chests = ((global::evtedor.modules.chests.ChestsModule) (value) );
						return value;
					}
					
					
					case 1699451550:
					{
						this.services = ((global::evtedor.core.TransactionManager) (value) );
						return value;
					}
					
					
					case 934865761:
					{
						this.player = ((global::evtedor.modules.PlayerModule) (value) );
						return value;
					}
					
					
					case 1147190980:
					{
						this.commandEvents = ((global::evtedor.CommandEvents) (value) );
						return value;
					}
					
					
					case 192656043:
					{
						this.serverCommands = ((global::evtedor.core.TransactionManager) (value) );
						return value;
					}
					
					
					case 1114002190:
					{
						this.defs = ((global::evtedor.core.DefStorage) (value) );
						return value;
					}
					
					
					default:
					{
						return base.__hx_setField(field, hash, value, handleProperties);
					}
					
				}
			}
		}
		
		
		/// <summary>
		/// Dynamic field reads: method hashes return a Closure bound to this instance, dependency
		/// hashes return the field, and anything else defers to the base.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 379806329:
					{
						return new global::haxe.lang.Closure(this, "addTournamentReward", 379806329);
					}
					
					
					case 1449014146:
					{
						return new global::haxe.lang.Closure(this, "updateExcludes", 1449014146);
					}
					
					
					case 830797371:
					{
						return new global::haxe.lang.Closure(this, "receiveTournamentReward", 830797371);
					}
					
					
					case 1900455332:
					{
						return new global::haxe.lang.Closure(this, "endTournament", 1900455332);
					}
					
					
					case 2054384597:
					{
						return new global::haxe.lang.Closure(this, "tickTournamentEnd", 2054384597);
					}
					
					
					case 702778752:
					{
						return new global::haxe.lang.Closure(this, "setCurrentTournament", 702778752);
					}
					
					
					case 606793476:
					{
						return new global::haxe.lang.Closure(this, "applyScore", 606793476);
					}
					
					
					case 91103994:
					{
						return new global::haxe.lang.Closure(this, "storePreviousScore", 91103994);
					}
					
					
					case 314287339:
					{
						return new global::haxe.lang.Closure(this, "startTournament", 314287339);
					}
					
					
					case 1377776650:
					{
						return new global::haxe.lang.Closure(this, "processTournamentStart", 1377776650);
					}
					
					
					case 1151917883:
					{
						return this.storage;
					}
					
					
					case 1901733081:
					{
						return this.timeZone;
					}
					
					
					case 974865042:
					{
						return this.chests;
					}
					
					
					case 1699451550:
					{
						return this.services;
					}
					
					
					case 934865761:
					{
						return this.player;
					}
					
					
					case 1147190980:
					{
						return this.commandEvents;
					}
					
					
					case 192656043:
					{
						return this.serverCommands;
					}
					
					
					case 1114002190:
					{
						return this.defs;
					}
					
					
					default:
					{
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
					}
					
				}
			}
		}
		
		
		/// <summary>
		/// Dynamic calls unpack dynargs with runtime conversions, in the order of each method's
		/// parameters. Only receiveTournamentReward returns its value; every other matched case
		/// breaks out and yields null.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, object[] dynargs) {
			unchecked {
				switch (hash) {
					case 1377776650:
					{
						this.processTournamentStart(global::haxe.lang.Runtime.toDouble(((object) (dynargs[0]) )));
						break;
					}
					
					
					case 314287339:
					{
						this.startTournament(global::haxe.lang.Runtime.toDouble(((object) (dynargs[0]) )), ((global::haxe.root.Array) (dynargs[1]) ));
						break;
					}
					
					
					case 91103994:
					{
						this.storePreviousScore();
						break;
					}
					
					
					case 606793476:
					{
						this.applyScore(((int) (global::haxe.lang.Runtime.toInt(((object) (dynargs[0]) ))) ));
						break;
					}
					
					
					case 702778752:
					{
						this.setCurrentTournament(((object) (dynargs[0]) ));
						break;
					}
					
					
					case 2054384597:
					{
						this.tickTournamentEnd(global::haxe.lang.Runtime.toDouble(((object) (dynargs[0]) )));
						break;
					}
					
					
					case 1900455332:
					{
						this.endTournament(global::haxe.lang.Runtime.toInt(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]), ((global::haxe.root.Array) (dynargs[2]) ));
						break;
					}
					
					
					case 830797371:
					{
						return ((object) (this.receiveTournamentReward(global::haxe.lang.Runtime.toDouble(((object) (dynargs[0]) )))) );
					}
					
					
					case 1449014146:
					{
						this.updateExcludes(global::haxe.lang.Runtime.toBool(((object) (dynargs[0]) )));
						break;
					}
					
					
					case 379806329:
					{
						this.addTournamentReward(((object) (dynargs[0]) ), ((ResourceChangeReason) (dynargs[1]) ), global::haxe.lang.Runtime.toDouble(((object) (dynargs[2]) )), ((object) (dynargs[3]) ));
						break;
					}
					
					
					default:
					{
						return base.__hx_invokeField(field, hash, dynargs);
					}
					
				}
				
				return default(object);
			}
		}
		
		
		/// <summary>
		/// Lists the eight dependency field names before the base class adds its own.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr) {
			unchecked {
				baseArr.push("timeZone");
				baseArr.push("chests");
				baseArr.push("services");
				baseArr.push("player");
				baseArr.push("commandEvents");
				baseArr.push("serverCommands");
				baseArr.push("defs");
				baseArr.push("storage");
				{
					base.__hx_getFields(baseArr);
				}
				
			}
		}
		
	}
}

namespace evtedor.modules {
	/// <summary>
	/// Comparator for the excess-exclude trim in updateExcludes; it holds the excludes object and
	/// looks up each key's count at every comparison.
	/// </summary>
	public class TournamentModule_updateExcludes_222__Fun : global::haxe.lang.Function {
		public TournamentModule_updateExcludes_222__Fun(object excludes) : base(2, 1) {
			unchecked {
				this.excludes = excludes;
			}
		}
		
		
		public override double __hx_invoke2_f(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2) {
			unchecked {
				// The arguments are taken in order (a from the first, b from the second).
				// As a result, keys sort by ascending remaining count, and ties sort by
				// ascending key string.
				string a = ( ( __fn_dyn1 == global::haxe.lang.Runtime.undefined ) ? (global::haxe.lang.Runtime.toString(((object) (__fn_float1) ))) : (global::haxe.lang.Runtime.toString(((object) (__fn_dyn1) ))) );
				string b = ( ( __fn_dyn2 == global::haxe.lang.Runtime.undefined ) ? (global::haxe.lang.Runtime.toString(((object) (__fn_float2) ))) : (global::haxe.lang.Runtime.toString(((object) (__fn_dyn2) ))) );
				// Unequal counts return their difference, e.g. 1 and 3 give -2, so the key with 1
				// sorts first; equal counts fall through to the key string comparison.
				if ((!(global::haxe.lang.Runtime.eq(global::haxe.root.Reflect.field(((object) (this.excludes) ), ((string) (a) )), global::haxe.root.Reflect.field(((object) (this.excludes) ), ((string) (b) )))))) {
					return ((int) ((global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(((object) (this.excludes) ), ((string) (a) ))) - global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(((object) (this.excludes) ), ((string) (b) ))))) );
				}
				
				return global::haxe.root.Reflect.compare(((object) (a) ), ((object) (b) ));
			}
		}
		
		
		/// <summary>
		/// Holds a reference to the object rather than a snapshot, so the order reflects the counts
		/// stored at the time the sort runs.
		/// </summary>
		public object excludes;
		
	}
}
