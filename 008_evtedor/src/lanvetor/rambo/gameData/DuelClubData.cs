/*
 * Holds the state of a duel club: an energy storage, an own base and candidate maps, parameters, a
 * score, a per-opponent score table and the user level at start. The constructor reads each field
 * from a loosely typed object. energy and parameters are always built, while ownBase,
 * ownCandidates and scorePerOpponent stay null when their field is absent. Dispatch applies one
 * change at a time. A one-segment path rebuilds a field and raises its changed event. A longer
 * path is forwarded to energy, ownBase, parameters or scorePerOpponent; for the array and number
 * fields it throws.
 */
using System;
using lanvetor.rambo.gameData;
using System.Collections.Generic;
using haxe.lang;
using lanvetor.rambo.defData;

namespace lanvetor.rambo.gameData {
	/// <summary>
	/// Auto generated bindable class for haxe.rambo.data.DuelClubData
	/// </summary>
	public class DuelClubData : IDispatcher {
		protected DuelClubEnergyStorage _energy;
		protected DuelClubMapData _ownBase;
		protected DuelClubMapData[] _ownCandidates;
		protected lanvetor.rambo.defData.DuelClubParameters _parameters;
		protected int _score;
		/// <summary>
		/// Keys are kept as given and values go through Runtime.toInt; the third type argument is
		/// the nullable form of the value type.
		/// </summary>
		protected DispatchingDictionary<string, int, Nullable<int>> _scorePerOpponent;
		protected int _userLevelAtStart;
		
		/// <summary>
		/// DuelClubData class constructor.
		/// </summary>
		/// <param name="value">Object with values for bootstrapping.</param>
		public DuelClubData(object value) {
			// energy is built with no presence check, so the source object is expected to carry
			// it.
			_energy = new global::lanvetor.rambo.gameData.DuelClubEnergyStorage(Runtime.getField(value, "energy", 2067310792, true));
			// Optional: when ownBase is absent the field stays null, and so does the ownBase
			// property.
			if (haxe.root.Reflect.hasField(value, "ownBase")) {
				this._ownBase = new global::lanvetor.rambo.gameData.DuelClubMapData(Runtime.getField(value, "ownBase", 507793783, true));
			}
			if (haxe.root.Reflect.hasField(value, "ownCandidates")) {
				haxe.root.Array<object> _g = ((haxe.root.Array<object>) (Runtime.getField(value, "ownCandidates", 285933750, true)) );
				int _g1 = _g.length;
				DuelClubMapData[] _g2 = new DuelClubMapData[_g1];
				// Fills the array from the last index down, keeping source order; each element is
				// wrapped in its own DuelClubMapData.
				while (_g1-- > 0) {
					_g2[_g1] = new global::lanvetor.rambo.gameData.DuelClubMapData(_g.__get(_g1));
				}
				this._ownCandidates = _g2;
			}
			this._parameters = new lanvetor.rambo.defData.DuelClubParameters(Runtime.getField(value, "parameters", 1367260842, true));
			// Read as a double and cast to int, which drops any fraction.
			this._score = ((int) (Runtime.getField_f(value, "score", 2027516754, true)) );
			if (haxe.root.Reflect.hasField(value, "scorePerOpponent")) {
				this._scorePerOpponent = new DispatchingDictionary<string, int, Nullable<int>>((k) => {
						return k;
				}, (v) => { return global::haxe.lang.Runtime.toInt(v);
				}, Runtime.getField(value, "scorePerOpponent", 1713672552, true));
			}
			this._userLevelAtStart = ((int) (Runtime.getField_f(value, "userLevelAtStart", 891677750, true)) );
		}
		
		public event Action<int> userLevelAtStartChanged;
		
		public event Action<DispatchingDictionary<string, int, Nullable<int>>> scorePerOpponentChanged;
		
		public event Action<int> scoreChanged;
		
		public event Action<lanvetor.rambo.defData.DuelClubParameters> parametersChanged;
		
		public event Action<DuelClubMapData[]> ownCandidatesChanged;
		
		public event Action<DuelClubMapData> ownBaseChanged;
		
		public event Action<DuelClubEnergyStorage> energyChanged;
		
		public int userLevelAtStart {
			get {
				return _get_userLevelAtStart();
			}
		}
		
		public DispatchingDictionary<string, int, Nullable<int>> scorePerOpponent {
			get {
				return _get_scorePerOpponent();
			}
		}
		
		public int score {
			get {
				return _get_score();
			}
		}
		
		public lanvetor.rambo.defData.DuelClubParameters parameters {
			get {
				return _get_parameters();
			}
		}
		
		public DuelClubMapData[] ownCandidates {
			get {
				return _get_ownCandidates();
			}
		}
		
		public DuelClubMapData ownBase {
			get {
				return _get_ownBase();
			}
		}
		
		public DuelClubEnergyStorage energy {
			get {
				return _get_energy();
			}
		}
		
		protected DuelClubEnergyStorage _get_energy() {
			return _energy;
		}
		
		protected DuelClubMapData _get_ownBase() {
			return _ownBase;
		}
		
		protected DuelClubMapData[] _get_ownCandidates() {
			return _ownCandidates;
		}
		
		protected lanvetor.rambo.defData.DuelClubParameters _get_parameters() {
			return _parameters;
		}
		
		protected int _get_score() {
			return _score;
		}
		
		protected DispatchingDictionary<string, int, Nullable<int>> _get_scorePerOpponent() {
			return _scorePerOpponent;
		}
		
		protected int _get_userLevelAtStart() {
			return _userLevelAtStart;
		}
		
		/// <summary>
		/// Bindable dispatch implementation.
		/// </summary>
		/// <param name="path">Reverse-order path to the change.</param>
		/// <param name="value">The new value to be set.</param>
		/// <returns>Whether the path reached a change setter in this instance</return>
		public virtual bool Dispatch(Stack<string> path, object value) {
			string __hx_str = path.Pop();
			// goDeeper decides between replacing the named field here and forwarding the rest of
			// the path to the object that field holds.
			bool goDeeper = path.Count > 0;
			switch (__hx_str) {
			case "energy":
				if (!goDeeper) {
					// energy is rebuilt from value with no null check, unlike ownBase and
					// scorePerOpponent below.
					_energy = new global::lanvetor.rambo.gameData.DuelClubEnergyStorage(value);
					if (energyChanged != null) {
						energyChanged(_energy);
					}
				} else {
					// The remaining path goes to the current energy object. Its result is not
					// checked, and this method returns true either way.
					energy.Dispatch(path, value);
				}
				break;
			case "ownBase":
				if (!goDeeper) {
					// A null value sets ownBase to null, and ownBaseChanged then fires with null.
					_ownBase = value == null ? default(DuelClubMapData) : new global::lanvetor.rambo.gameData.DuelClubMapData(value);
					if (ownBaseChanged != null) {
						ownBaseChanged(_ownBase);
					}
				} else {
					// Forwarding needs ownBase to be non-null; after a null value or an absent
					// constructor field, a deeper path cannot reach it.
					ownBase.Dispatch(path, value);
				}
				break;
			case "ownCandidates":
				if (!goDeeper) {
					// The field is first reset and then set to null or to a freshly built array,
					// so a null value leaves ownCandidates null.
					this._ownCandidates = default(DuelClubMapData[]);
					if (value == null) {
						this._ownCandidates = null;
					} else {
						haxe.root.Array<object> _g = ((haxe.root.Array<object>) (value) );
						int _g1 = _g.length;
						DuelClubMapData[] _g2 = new DuelClubMapData[_g1];
						while (_g1-- > 0) {
							_g2[_g1] = new global::lanvetor.rambo.gameData.DuelClubMapData(_g.__get(_g1));
						}
						this._ownCandidates = _g2;
					}
					if (ownCandidatesChanged != null) {
						ownCandidatesChanged(_ownCandidates);
					}
				} else {
					// Array entries are not addressable by path, so a deeper change to
					// ownCandidates is rejected.
					throw new Exception("Invalid change dispatch: ownCandidates");
				}
				break;
			case "parameters":
				if (!goDeeper) {
					// parameters is rebuilt from value with no null check.
					_parameters = new lanvetor.rambo.defData.DuelClubParameters(value);
					if (parametersChanged != null) {
						parametersChanged(_parameters);
					}
				} else {
					// A nested change to parameters is handled by that object's own Dispatch.
					parameters.Dispatch(path, value);
				}
				break;
			case "score":
				if (!goDeeper) {
					_score = global::haxe.lang.Runtime.toInt(value);
					if (scoreChanged != null) {
						scoreChanged(_score);
					}
				} else {
					throw new Exception("Invalid change dispatch: score");
				}
				break;
			case "scorePerOpponent":
				if (!goDeeper) {
					// A null value clears the table to null; otherwise a new table replaces the
					// old one, and holders of the old one see no further changes.
					this._scorePerOpponent = value == null ? default(DispatchingDictionary<string, int, Nullable<int>>) : new DispatchingDictionary<string, int, Nullable<int>>((k) => {
							return k;
					}, (v) => { return global::haxe.lang.Runtime.toInt(v);
					}, value);
					if (scorePerOpponentChanged != null) {
						scorePerOpponentChanged(_scorePerOpponent);
					}
				} else {
					// Forwards per-opponent edits to the current table, which must be non-null.
					scorePerOpponent.Dispatch(path, value);
				}
				break;
			case "userLevelAtStart":
				if (!goDeeper) {
					_userLevelAtStart = global::haxe.lang.Runtime.toInt(value);
					if (userLevelAtStartChanged != null) {
						userLevelAtStartChanged(_userLevelAtStart);
					}
				} else {
					// score and userLevelAtStart are plain numbers, so a deeper path for either of
					// them throws.
					throw new Exception("Invalid change dispatch: userLevelAtStart");
				}
				break;
			default:
				// The popped segment is restored so the caller gets back the stack it passed, and
				// false signals that no field here matched.
				path.Push(__hx_str);
				return false;
			}
			return true;
		}
	}
}
