/*
 * Creates the on-screen debug charts when the config enables debug info. The prefab is fetched
 * through the resource storage and instantiated in an asynchronous asset callback. The charts are
 * then wired to the plugins task's device info and the FPS meter and kept across scene loads, so
 * plugins and resources must already be initialized.
 */
using System;
using Elravan.Resources;
using Rambo.Configuration;
using Rambo.Initialization.Abstract;
using Rambo.Utils;
using UnityEngine;

namespace Rambo.Initialization.Tasks
{
    public class InitDebugChartsTask : LoadingNode
    {
        private const string _chartsPrefabName = "Debug/DebugCharts";
        /// <summary>
        /// Static, so the guard in OnExecute applies across all task instances; it is assigned only
        /// once the asset callback has run.
        /// </summary>
        private static Charts _charts;

        private readonly InitPluginsTask _initPluginsTask;
        private readonly FpsMeter _fpsMeter;

        public InitDebugChartsTask(InitPluginsTask initPluginsTask, FpsMeter fpsMeter)
        {
            _initPluginsTask = initPluginsTask;
            _fpsMeter = fpsMeter;
        }


        public override string ErrorCode { get { return "IDEC"; } }

        protected override void OnExecute()
        {
            if (!Config.Instance.ShowDebugInfo || _charts != null) return;

            var res = ResourceStorage.Instance.Get<UnityEngine.Object>(_chartsPrefabName);

            res.GetAsset(o =>
            {
                var go = UnityEngine.Object.Instantiate(o) as GameObject;
                _charts = go.GetComponent<Charts>();

                _charts.Setup(_initPluginsTask.DeviceInfo, _fpsMeter);
                
                UnityEngine.Object.DontDestroyOnLoad(go);
            });
        }
    }
}
