/*
 * Base class for rules that decide whether a hero may be picked and announce when that answer may
 * have changed. Subclasses supply the check, the disabled-card text and two pairs of hooks, one
 * global and one per hero. OnObserversAppeared and OnObserversDisappeared are this checker's
 * IActionObserver callbacks for the ObservableAction it builds; they attach and detach both hook
 * pairs. SetHeroId moves the per-hero hooks from the old hero to the new one, but only while
 * listeners exist.
 */
using System;
using Rambo.Common;
using Rambo.Gui.Controllers.Elements;
using Rambo.Models;

namespace Rambo.Gui.Controllers.TroopsTemplates
{
	public abstract class HeroAvailabilityChecker : ContainerDependent, IDisposable, IActionObserver
	{
		private bool isDisposed;
		private ObservableAction heroAvailabilityChanged;

		public event Action HeroAvailabilityChanged
		{
			add { heroAvailabilityChanged.Subscribe(value); }
			remove { heroAvailabilityChanged.Unsubscribe(value); }
		}

		private bool HasSubscribers => heroAvailabilityChanged.HasSubscribers;
		public bool IsAvailable => GetIsAvailable();
		/// <summary>
		/// Nullable; several subclasses treat null as an available, empty choice.
		/// </summary>
		protected int? HeroId { get; private set; }
		protected Services.ModelServices.IDataCenter DataCenter => Container.Use<Services.ModelServices.IDataCenter>();
		protected HeroesModel HeroesModel => DataCenter.HeroesModel;
		/// <summary>
		/// Looked up again on every read through GetOwnHero, so it reflects the current id.
		/// </summary>
		protected HeroModel HeroModel
		{
			get
			{
				HeroModel model;
				TryGetHeroModel(HeroId, out model);
				return model;
			}
		}

		public abstract DisabledHeroCardParams DisabledHeroCardParams { get; }

		protected HeroAvailabilityChecker()
		{
			heroAvailabilityChanged = new ObservableAction(this);
		}

		private bool TryGetHeroModel(int? heroId, out HeroModel model)
		{
			model = HeroesModel.GetOwnHero(heroId);
			return model != null;
		}

		/// <summary>
		/// Unhooks the old hero before the id changes and hooks the new one after it. Without
		/// listeners neither step runs, because StartWatching hooks the current hero later.
		/// </summary>
		public void SetHeroId(int? heroId)
		{
			HeroModel model;
			if (HasSubscribers && TryGetHeroModel(HeroId, out model))
			{
				Unsubscribe(model);
			}

			HeroId = heroId;

			if (HasSubscribers && TryGetHeroModel(HeroId, out model))
			{
				Subscribe(model);
			}
		}

		public void OnObserversAppeared()
		{
			StartWatching();
		}

		public void OnObserversDisappeared()
		{
			StopWatching();
		}

		private void StartWatching()
		{
			Subscribe();

			HeroModel model;
			if (TryGetHeroModel(HeroId, out model))
			{
				Subscribe(model);
			}
		}

		private void StopWatching()
		{
			Unsubscribe();

			HeroModel model;
			if (TryGetHeroModel(HeroId, out model))
			{
				Unsubscribe(model);
			}
		}

		protected abstract bool GetIsAvailable();

		protected abstract void Subscribe();

		protected abstract void Unsubscribe();

		protected abstract void Subscribe(HeroModel heroModel);

		protected abstract void Unsubscribe(HeroModel heroModel);

		protected void OnHeroAvailabilityChanged()
		{
			heroAvailabilityChanged.Invoke();
		}

		/// <summary>
		/// The event is disposed before StopWatching, and subclass cleanup runs last. Repeat calls
		/// return at once.
		/// </summary>
		public void Dispose()
		{
			if (isDisposed)
			{
				return;
			}

			heroAvailabilityChanged.Dispose();

			StopWatching();

			OnDispose();

			isDisposed = true;
		}

		protected virtual void OnDispose()
		{
		}
	}
}
