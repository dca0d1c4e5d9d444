/*
 * Abstract view model shared by the transport views. Derived classes supply the collected state,
 * the effects to show, the cargo resources and the Collect action, and they raise CollectedChanged
 * and Overfilled; the base class builds the overfilled alert text.
 */
using System.Collections.Generic;
using Elravan.Locale;
using Rambo.Fx;
using lanvetor.rambo.defData;

namespace Rambo.Views.Transport
{
	public abstract class BaseTransportViewModel : ViewModelBase
	{
		public abstract bool Collected { get; }

		public abstract void Collect();

		public abstract Dictionary<EffectType, List<string>> ActiveEffects { get; }

		public abstract event System.Action<BaseTransportViewModel> CollectedChanged;
		public abstract event System.Action<Elravan.Locale.LocalizedString> Overfilled;

		public abstract bool ContainsResource(string resource);

		public BaseTransportViewModel(IViewModelFactory factory) : base(factory)
		{
		}

		protected Elravan.Locale.LocalizedString GetOverfilledMessage(string resType)
		{
			var storageDef = DataCenter.MapModel.GetStorageDefByResource(resType);

			string storageDefName = null;
			if (storageDef.Value != null)
				storageDefName = storageDef.Value.name;

			// Uses the unbuilt message unless a storage of that def exists on the map, in which
			// case it uses the filled message. It then highlights every storage with that def,
			// passing 3f, and fills the message with the storage name.
			string message = "resource_storage_unbuilt";
			if (DataCenter.MapModel.IsDefExist(storageDef.Key))
			{
				message = "resource_storage_filled";
			}

			DataCenter.MapView.SetHighlightOfAllItemsWithCertainDef<ResourceStorageView>(storageDef.Key, 3f);

			return message.Localize(storageDefName.Localize());
		}
	}
}
