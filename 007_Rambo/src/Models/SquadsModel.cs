/*
 * Keeps one SquadModel per entry of a dispatching dictionary of squad data that the subclass
 * supplies through GetSquadsData, and republishes changes as SquadChanged(id, model). Assigning
 * Data disposes every model, binds ItemChanged on the new dictionary and rebuilds the models. A
 * per-item change replaces just that one model and passes null when the entry was removed. Each
 * model's own field changes come back through OnSquadModelChanged. When the player's data is
 * replaced, the whole set is rebuilt and every model is announced again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Rambo.ServcieContainer;
using Rambo.Services.ModelServices;
using lanvetor;
using lanvetor.rambo.gameData;
using HeroStatSet = lanvetor.rambo.defData.HeroStatSet;
using UnitStatSet = lanvetor.rambo.defData.UnitStatSet;

namespace Rambo.Models
{
	public abstract class SquadsModel<TSquadData> : ModelBase, ISquadsModel where TSquadData : Squad
	{
		public event Action<int, SquadModel> SquadChanged;

		/// <summary>
		/// Models are returned sorted by Id, not in dictionary order, and SquadIds inherits that
		/// order.
		/// </summary>
		public IEnumerator<SquadModel> GetEnumerator()
		{
			return _models.Values.OrderBy(model => model.Id).GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		DispatchingDictionary<int, TSquadData, TSquadData> Data
		{
			get { return _data; }
			// Assigning the same dictionary again does nothing, so the existing models are kept.
			// Otherwise the old dictionary is unhooked before OnDataChanged rebuilds.
			set
			{
				if (_data == value)
				{
					return;
				}

				if (_data != null)
				{
					_data.ItemChanged -= OnSquadDataChanged;
				}

				_data = value;
				OnDataChanged();
			}
		}

		protected IEnumerable<TSquadData> SquadsData
		{
			get { return HasData ? Data.Values : Enumerable.Empty<TSquadData>(); }
		}

		private bool HasData
		{
			get { return Data != null; }
		}

		public bool IsEmpty
		{
			get { return _models.Count <= 0; }
		}

		public IEnumerable<int> SquadIds
		{
			get { return this.Select(squadModel => squadModel.Id); }
		}

		SquadModel CreateModel(int id, Squad data)
		{
			return new SquadModel(DataCenter.HeroesModel, data, id, OnSquadModelChanged);
		}

		IDictionary<int, SquadModel> CreateModels()
		{
			return Data.ToDictionary(data => data.Key, data => CreateModel(data.Key, data.Value));
		}

		void DestroyModels()
		{
			_models.Keys.ForEach(DisposeModel);
			_models.Clear();
		}

		/// <summary>
		/// Models are destroyed even when the new data is null, which leaves an empty map, so
		/// IsEmpty becomes true.
		/// </summary>
		void OnDataChanged()
		{
			DestroyModels();
			if (!HasData)
			{
				return;
			}

			Data.ItemChanged += OnSquadDataChanged;
			_models = CreateModels();
		}

		void OnSquadDataChanged(int id, TSquadData data)
		{
			SquadModel model = null;
			// The old model is disposed while its entry is still present, then the entry is
			// removed.
			DisposeModel(id);
			_models.Remove(id);

			// A null item means the squad was removed, and subscribers then get SquadChanged(id,
			// null).
			if (data != null)
			{
				_models[id] = model = CreateModel(id, data);
			}
			OnSquadModelChanged(id, model);
		}

		void OnSquadModelChanged(SquadModel model)
		{
			OnSquadModelChanged(model.Id, model);
		}

		void OnSquadModelChanged(int id, SquadModel model)
		{
			if (SquadChanged == null)
			{
				return;
			}

			SquadChanged(id, model);
		}

		/// <summary>
		/// Only disposes the model; the caller removes the dictionary entry.
		/// </summary>
		void DisposeModel(int id)
		{
			if (!_models.ContainsKey(id))
			{
				return;
			}

			_models[id].Dispose();
		}

		/// <summary>
		/// Returns default(T) when there is no data or no entry for the id, for example 0 when T is
		/// int.
		/// </summary>
		protected T GetFromSquadData<T>(int squadId, Func<TSquadData, T> selector)
		{
			return Data != null && Data.ContainsKey(squadId) ? selector(Data[squadId]) : default(T);
		}

		protected void ResetData()
		{
			Data = GetSquadsData();
		}

		protected abstract DispatchingDictionary<int, TSquadData, TSquadData> GetSquadsData();

		/// <summary>
		/// Also called from OnSelfChanged with the current game data, so the handler is removed
		/// before being added to keep a single subscription.
		/// </summary>
		protected override void OnDataInited(GameData gameData)
		{
			base.OnDataInited(gameData);
			ResetData();

			// The player's data comes anew (self) with each switch back to his own map: the squads
			// are taken again from it.
			gameData.selfChanged -= OnSelfChanged;
			gameData.selfChanged += OnSelfChanged;
		}

		void OnSelfChanged(PlayerData self)
		{
			// A model disposed while the change goes round (an npc chain's, rebuilt by its owner)
			// has nothing to take.
			if (_models == null)
			{
				return;
			}

			OnDataInited(Logic.Data);
			// The rebuilt squads are told as changed, so that those holding the old ones (the
			// training grounds) take them.
			foreach (SquadModel model in this)
			{
				OnSquadModelChanged(model.Id, model);
			}
		}

		/// <summary>
		/// Returns null when no model is stored under this key.
		/// </summary>
		public SquadModel GetModel(int groundId)
		{
			SquadModel model;
			_models.TryGetValue(groundId, out model);
			return model;
		}

		public int GetUnitCapacity(int squadId, string unitDefId)
		{
			return Logic.Queries.GetUnitsCapacity(squadId, unitDefId);
		}

		public abstract void SetHero(int squadId, int? heroId, Action callback);

		public abstract void SetUnits(int squadId, string unitDefId, bool spendReal, bool instant, Action callback);

		/// <summary>
		/// _models is set to null after destroying the models, which OnSelfChanged checks so that
		/// late notifications are skipped.
		/// </summary>
		protected override void OnDispose()
		{
			SquadChanged = null;
			DestroyModels();
			_models = null;
			if (Logic.Data != null)
			{
				Logic.Data.selfChanged -= OnSelfChanged;
			}
			if (HasData)
			{
				Data.ItemChanged -= OnSquadDataChanged;
				_data = null;
			}
			base.OnDispose();
		}

		private DispatchingDictionary<int, TSquadData, TSquadData> _data;

		IDictionary<int, SquadModel> _models = new Dictionary<int, SquadModel>();
	}

	public abstract class SquadsModel : SquadsModel<Squad>
	{

	}
}
