/*
 * Builds the resource storage around a bundle provider chosen by the configured loader type. The
 * provider's first constructor is invoked by reflection, with arguments filled in order from
 * config and the loaded manifest, so the manifest task must be complete first. A failure while
 * constructing the storage is rethrown as a LoadingNodeFailedException whose message lists the
 * arguments used. On success, bundle load errors are routed to the game state manager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using Elravan.Log;
using Elravan.Network;
using Rambo.Configuration;
using Rambo.Initialization.Abstract;
using Rambo.Initialization.Promise;
using Elravan.Resources;
using Elravan.Rambo.Resources;
using UnityEngine;
using UnityEngine.SceneManagement;
using Environment = System.Environment;

namespace Rambo.Initialization.Tasks
{
    public class InitResourcesTask : LoadingNode
    {
        private readonly LoadManifestTaskAsync _manifest;

        /// <summary>
        /// Maps each supported loader type to its provider type; a configured type missing from
        /// this map makes the dictionary lookup in OnExecute throw KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<ResourceLoaderType, Type> _resLoaderTypes = new Dictionary<ResourceLoaderType, Type>
        {
            {ResourceLoaderType.Bundle, typeof (Elravan.Rambo.Resources.CDN.BundleProvider)},
            {ResourceLoaderType.Remote, typeof (Elravan.Rambo.Resources.Remote.BundleProvider)},
            {ResourceLoaderType.LOCAL, typeof (Elravan.Rambo.Resources.Local.BundleProvider)},
        };

        public InitResourcesTask(LoadManifestTaskAsync manifest)
        {
            _manifest = manifest;
        }

        public override string ErrorCode { get { return "IRT"; } }

        protected override float GetTotalVolume()
        {
            return 300f;
        }

        public ResourceStorage ResourceStorage { get; private set; }

        protected override void OnExecute()
        {
            var type = _resLoaderTypes[Config.Instance.ResourceLoaderType];
            // Only the first constructor returned by reflection is used; its parameter count
            // decides how many of the four known arguments are passed.
            var cons = type.GetConstructors()[0];
            var parameterInfos = cons.GetParameters();
            var parameters = new object[parameterInfos.Length];

            // Arguments go in a fixed order: resources URL, manifest, thread count, attempts time.
            // Example: a two-parameter constructor receives just the URL and the manifest, and any
            // parameters beyond the fourth stay null.
            if (parameters.Length > 0)
            {
                parameters[0] = Config.Instance.GetUrl(UrlType.Resources);
            }

            if (parameters.Length > 1)
            {
                parameters[1] = _manifest.Manifest;
            }

            if (parameters.Length > 2)
            {
                parameters[2] = Config.Instance.BundleThreadsCount;
            }

            if (parameters.Length > 3)
            {
                parameters[3] = Config.Instance.BundleAttemptsTime;
            }
            
            var loader = cons.Invoke(parameters) as BundleProvider;
            
            try
            {
                ResourceStorage = new ResourceStorage(loader);
            }
            catch (Exception ex)
            {
                string message = string.Format("Cant create resource storage. Exception occured with parameters: {0}UrlType : {1}{0}Manifest : {2}{0}BundleThreadsCount : {3}{0}BundleAttemptsTime : {4}{0}Exception : {5}",
                Environment.NewLine,
                parameters.Length > 0 ? parameters[0] : "empty",
                parameters.Length > 1 ? parameters[1] : "empty",
                parameters.Length > 2 ? TryStringifyCollection(parameters[2]) : "empty",
                parameters.Length > 3 ? TryStringifyCollection(parameters[3]) : "empty",
                ex);
           
               throw new LoadingNodeFailedException(this, message, ex);
            }

            ResourceStorage.Instance.BundleLoadError += GameStateManager.OnBundleLoadingError;

            Tracer.Log("Main systems initialized " + Config.Instance.ResourceLoaderType, TagType.Modules);
        }

        /// <summary>
        /// Joins an enumerable's items, each followed by a comma and a space, so [1, 2] becomes "1,
        /// 2, "; anything else is returned through ToString.
        /// </summary>
        private string TryStringifyCollection(object target)
        {
            IEnumerable coll = target as IEnumerable;

            if (coll == null)
                return target.ToString();

            var builder = new StringBuilder();

            foreach (var item in coll)
            {
                builder.AppendFormat(item+", ");
            }

            return builder.ToString();
        }
    }
}
