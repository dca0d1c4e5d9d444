/*
 * Loads the location effects for a map by adding every effect type the map model reports; no
 * projectiles or substitutions are configured.
 */
using Rambo.Battle;
using Rambo.Models;
using lanvetor.rambo.defData;

namespace Rambo.Initialization
{
	public class MapLocationEffectsLoader : LocationEffectsLoader
	{
		public MapLocationEffectsLoader(DefData defs, MapModel mapModel) : base(defs)
		{
			_mapModel = mapModel;
		}

		protected override void SetupLoaderConfiguration(LoadConfiguration configuration)
		{
			var effects = _mapModel.GetAllLocationEffectTypes();
			foreach (var effect in effects)
			{
				configuration.AddEffect(effect);
			}
		}

		private readonly MapModel _mapModel;
	}
}
