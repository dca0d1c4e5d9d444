/*
 * Initializes the data center's global map view on the given scene object and finishes only when
 * the view raises its Initialized event. The data center task must have produced its DataCenter
 * first.
 */
using Rambo.Initialization.Abstract;
using UnityEngine;

namespace Rambo.Initialization.Tasks
{
    public class InitGlobalMapViewTaskAsync : LoadingNodeAsync
    {
        private readonly InitDataCenterTask _initDataCenterTask;
        private readonly GameObject _globalMap;

        public InitGlobalMapViewTaskAsync(InitDataCenterTask initDataCenterTask, GameObject globalMap)
        {
            _globalMap = globalMap;
            _initDataCenterTask = initDataCenterTask;
        }

        public override string ErrorCode
        {
            get { return "GMV"; }
        }

        protected override float GetTotalVolume()
        {
            return 350f;
        }

        protected override void OnExecute()
        {
            // Subscribing before Init means an Initialized event raised during Init itself is
            // still caught.
            _initDataCenterTask.DataCenter.GlobalMapView.Initialized += OnViewInitialized;
            _initDataCenterTask.DataCenter.GlobalMapView.Init(_globalMap);
        }

        private void OnViewInitialized()
        {
            // Unsubscribing keeps a later Initialized event from completing this task a second
            // time.
            _initDataCenterTask.DataCenter.GlobalMapView.Initialized -= OnViewInitialized;
            OnComplete();
        }
    }
}
