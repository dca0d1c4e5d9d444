/*
 * Shows how full a resource storage is by passing the model's fill value to the render helper's
 * disable factor. This happens once when the object loads and again on each StorageFilledChanged
 * event, which is subscribed in Init and unsubscribed in OnDispose.
 */
using Elravan.Common;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.Views.Common;
using UnityEngine;

namespace Rambo.Views
{
	public class ResourceStorageView : MapItemView<ResStorageModel>
	{
		public ResourceStorageView() {}

		public override void Init(IMapItemModel model, ITickScheduler tickScheduler, IDataCenter dataCenter, IGuiManager guiManager, bool swappable)
		{
			base.Init(model, tickScheduler, dataCenter, guiManager, swappable);
			_model.StorageFilledChanged += OnStorageFilledChanged;
		}

		protected override void OnDispose()
		{
			_model.StorageFilledChanged -= OnStorageFilledChanged;
			base.OnDispose();
		}

		protected override void OnObjectLoaded(GameObject obj)
		{
			base.OnObjectLoaded(obj);
			UpdateResource(_model.GetFilledStatus());
		}

		private void OnStorageFilledChanged(float value)
		{
			UpdateResource(value);
		}

		private void UpdateResource(float filled)
		{
			// Without a render helper the update is skipped.
			if (_renderHelper != null)
			{
				_renderHelper.SetDisableFactor(filled);
			}
		}
	}
}
