/*
 * Tab of the hero selection dialog whose optional counter shows the number of new heroes. Init
 * must supply the settings and the data center before UpdateCounter can run.
 */
using Rambo.Gui.Controllers.Heroes.Select;
using Rambo.Models;
using Rambo.Services.ModelServices;
using UnityEngine;

namespace Rambo.Gui.Controllers.Elements
{
	public class HeroSelectTab : DialogTab
	{
		[SerializeField]
		private RectTransform _offsetObject;
		[SerializeField]
		private Vector2 _offsetDelta;
		[SerializeField]
		private StretchCounter _counter;
		[SerializeField]
		private HeroSelectFilterSelectView _filter;

		private HeroActionData _settings;
		private IDataCenter _dataCenter;

		public void Init(HeroActionData settings, IDataCenter dataCenter)
		{
			_settings = settings;
			_dataCenter = dataCenter;

			UpdateCounter();
		}

		public void UpdateCounter()
		{
			if(_counter != null)
			{
				// The ShowChests flag from the settings is passed to GetNewCount.
				_counter.SetValue(_dataCenter.HeroesModel.GetNewCount(_settings.ShowChests));
			}
		}
	}
}
