/*
 * Specializes the location effect manager node for the map: the manager is parented under
 * GoType.Location, effects come from the data center's Defs and MapModel, and once the node has
 * completed the manager is handed to the MapView.
 */
using Elravan.Common;
using Rambo.Initialization.Abstract;
using Rambo.Services.ModelServices;
using Rambo.Views;

namespace Rambo.Initialization
{
    public class InitMapEffectManagerTaskAsync : InitLocationEffectManagerTaskAsync
    {
        private readonly IServiceContainer _container;

        public InitMapEffectManagerTaskAsync(IServiceContainer container)
        {
            _container = container;
        }

        protected override GoType EffectsContainer
        {
            get
            {
                return GoType.Location;
            }
        }

        /// <summary>
        /// Resolves IDataCenter when the prefab has loaded, not at construction, so the data center
        /// must already be registered in the container by then.
        /// </summary>
        protected override LocationEffectsLoader CreateLoader()
        {
            IDataCenter dataCenter = _container.Use<IDataCenter>();
            return new MapLocationEffectsLoader(dataCenter.Defs, dataCenter.MapModel);
        }

        protected override void DoComplete()
        {
            // The base completion is signalled before the manager is given to MapView.
            base.DoComplete();
            var dataCenter = _container.Use<IDataCenter>();
            dataCenter.MapView.SetLocationEffectManager(EffectManager);
        }
    }
}
