using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Elravan.Monitors;
using Elravan.Network.WebRequestBridge.Unity;
using Elravan.Network.WebRequestBridge.UniWeb;

namespace Elravan.Network.WebRequestBridge
{
    /// <summary>
    /// Фабрика для объектов WebRequestBase. Для каждого проекта(платформы) используется своя фабрика, в зависимости от возвожностей платформы.
    /// Синглтон.
    /// </summary>
    /// <remarks>
    /// Если нужно указать таймаут на разгрузку silent бандлов, ставить в WebRequestFactory.BundleRequestTimeout
    /// </remarks>
    public abstract class WebRequestFactory
    {
        /// <summary>
        /// Cached proxy address. An empty value makes ProxiUrl ask GetProxy again on the next read.
        /// </summary>
        private static string _proxyUrl;
        /// <summary>
        /// Remembers the last value given to UseProxy, so that setting ProxiUrl can apply it again.
        /// </summary>
        private static bool _useProxy;

        private static WebRequestFactory _instance;

        private static Application.LogCallback _customCallback;
        private static IBundleNameProvider _nameProvider;
        private static ICacheProvider _cacheProvider;

        /// <summary>
        /// Create new request class for task with request - load bytes need.
        /// </summary>
        /// <param name="url">Ресурс запроса</param>
        /// <param name="paramsArray">Параметры запроса</param>
        /// <param name="headers"> Хедеры запроса</param>
        /// <returns>Созданый запрос</returns>
        public abstract WebRequestBase CreateWebRequest( string url, IEnumerable<IHttpField> paramsArray, IEnumerable<UrlRequestHeader> headers );

        /// <summary>
        /// Create new request class for task with request - load bytes need.
        /// </summary>
        /// <param name="url">Ресурс запроса</param>
        /// <param name="helper"> </param>
        /// <param name="paramsArray">Параметры запроса</param>
        /// <param name="headers"> Хедеры запроса</param>
        /// <returns>Созданый запрос</returns>
        public abstract WebRequestBase CreateWebRequest( string url, IHttpRequestHelper helper, IEnumerable<IHttpField> paramsArray, IEnumerable<UrlRequestHeader> headers );

        /// <summary>
        /// Create new request class for task with request - load bytes need, POST request with headers.
        /// In some platforms, POST with params and POST with binary data work differently.
        /// </summary>
        /// <param name="url">Ресурс запроса.</param>
        /// <param name="binaryData">Параметры запроса.</param>
        /// <returns>Созданый запрос.</returns>
        public abstract WebRequestBase CreateWebRequest( string url, byte[] binaryData );

        /// <summary>
        /// Create new request class for task with request - load bytes need, POST request with headers.
        /// In some platforms, POST with params and POST with binary data work differently.
        /// </summary>
        /// <param name="url">Ресурс запроса.</param>
        /// <param name="headersSet">Хедеры запроса.</param>
        /// <param name="binaryData">Параметры запроса.</param>
        /// <returns>Созданый запрос.</returns>
        public abstract WebRequestBase CreateWebRequest( string url, Dictionary<string, string> headersSet, byte[] binaryData );

        /// <summary>
        /// Create new request class for task with request - load bytes need.
        /// </summary>
        /// <param name="url">Ресурс запроса</param>
        /// <returns>Созданый запрос</returns>
        public abstract WebRequestBase CreateWebRequest( string url );

        public abstract WebRequestBase CreateWebRequest( string url, int version );

        /// <summary>
        /// Create new request class for task with request - load AssetBundle.
        /// </summary>
        /// <param name="url">Ресурс запроса</param>
        /// <returns></returns>
        public abstract WebRequestBase CreateBundleRequest( string url );

        /// <summary>
        /// Create new request class for task with request - load AssetBundle.
        /// </summary>
        /// <param name="url">Ресурс запроса</param>
        /// <param name="version">Версия бандла</param>
        /// <returns></returns>
        public abstract WebRequestBase CreateBundleRequest( string url, int version );

        /// <summary>
        /// Create new request class for task with request - load AssetBundle.
        /// </summary>
        /// <param name="url">Ресурс запроса</param>
        /// <param name="crc">crc номер бандла</param>
        /// <returns></returns>
        public abstract WebRequestBase CreateBundleRequest( string url, string crc );

        /// <summary>
        /// Create new request class for task with request - load AssetBundle.
        /// </summary>
        /// <param name="url">Ресурс запроса</param>
        /// <param name="version">Версия бандла</param>
        /// <param name="crc">crc номер бандла</param>
        /// <returns></returns>
        public abstract WebRequestBase CreateBundleRequest( string url, int version, string crc );

        /// <summary>
        /// Defaults are set once, before any static member is first used. Bundle requests get a
        /// longer limit than plain requests (90 against 30).
        /// </summary>
        static WebRequestFactory()
        {
            RequestTimeout = 30;
            BundleRequestTimeout = 90;
        }

        /// <summary>
        /// Таймаут обычного запроса.
        /// </summary>
        public static int RequestTimeout { get; set; }

        /// <summary>
        /// В некоторых платформах загрузка бандла по таймауту(WWW) будет зависать если он silent.<br />
        /// Поэтому на silent бандлы нужно сбрасывать таймаут. Таймаут на все проверги адреса(предпринимает 3 попытки). 
        /// </summary>
        public static int BundleRequestTimeout { get; set; }

        /// <summary>
        /// Прокси включен.
        /// </summary>
        public static bool UseProxy
        {
            get
            {
                // Reports the real state of HTTP.Request.proxy, not _useProxy. It reads false when
                // a proxy was asked for but no address is known.
                return HTTP.Request.proxy != null;
            }
            set
            {
                _useProxy = value;
                if ( value )
                {
                    // An empty address turns the proxy off even when value is true. The request is
                    // still remembered in _useProxy for a later address.
                    if ( string.IsNullOrEmpty( ProxiUrl ) )
                        HTTP.Request.proxy = null;
                    else
                        HTTP.Request.proxy = new Uri( ProxiUrl );
                }
                else
                    HTTP.Request.proxy = null;
            }
        }

        /// <summary>
        /// Адрес прокси.
        /// </summary>
        public static string ProxiUrl
        {
            get
            {
                // Null or empty goes through GetProxy on every read. GetProxy always returns
                // empty, so the address stays empty until it is set.
                if ( string.IsNullOrEmpty( _proxyUrl ) )
                    _proxyUrl = GetProxy();

                return _proxyUrl;
            }
            set
            {
                _proxyUrl = value;
                // Applies the remembered state again, so a new address takes effect at once when
                // the proxy is on.
                UseProxy = _useProxy;
            }
        }

        public static WebRequestFactory Instance
        {
            get
            {
                // Throws until Init has created the factory.
                if ( !IsInitialized )
                    throw new System.Exception( "Web Request factory doesnt initialized" );

                return _instance;
            }
        }

        public static bool IsInitialized
        {
            get
            {
                return _instance != null;
            }
        }

        /// <summary>
        /// Steps run in order and each failure throws ArgumentException. Fields assigned before a
        /// failure stay assigned, so a later failure can leave IsInitialized true. Type.GetType
        /// needs an assembly-qualified name unless the type lives in the calling assembly or
        /// mscorlib.
        /// </summary>
        public static void Init(string factoryClass, string bundleNameProviderClass, ICacheProvider cacheProvider, Application.LogCallback customCallback)
        {
            _customCallback = customCallback;
            Type factory = Type.GetType(factoryClass);

            if (factory == null)
                throw new ArgumentException("wrong factory class name");

            // The type needs a public parameterless constructor. A type that is not a
            // WebRequestFactory gives null through "as" and is reported the same way as an unknown
            // name.
            _instance = Activator.CreateInstance(factory) as WebRequestFactory;

            if (_instance == null)
                throw new ArgumentException("wrong factory class name");

            Type nameProvider = Type.GetType(bundleNameProviderClass);

            if (nameProvider == null)
                throw new ArgumentException("wrong nameProvider class name");

            _nameProvider = Activator.CreateInstance(nameProvider) as IBundleNameProvider;

            if (_nameProvider == null)
                throw new ArgumentException("wrong _nameProvider class name");            

            _cacheProvider = cacheProvider;

            if (_cacheProvider == null)
                throw new ArgumentException("wrong cacheProvider class name");

            // Runs only after the factory and both providers are in place.
            AsyncMgr.Instance.Update();
        }

        /// <summary>
        /// The shorter overloads default to BundleNameProvider and a new CacheProvider. With the
        /// one-argument form the callback is null.
        /// </summary>
        public static void Init(string factoryClass, Application.LogCallback customCallback)
        {
            Init(factoryClass, typeof(BundleNameProvider).FullName, new CacheProvider(), customCallback);
        }

        public static void Init(string factoryClass, ICacheProvider cacheProvider, Application.LogCallback customCallback)
        {
            Init(factoryClass, typeof(BundleNameProvider).FullName, cacheProvider, customCallback);
        }

        public static void Init(string factoryClass)
        {
            Init(factoryClass, typeof(BundleNameProvider).FullName, new CacheProvider(), null);
        }

        /// <summary>
        /// Null when Init was called without a callback.
        /// </summary>
        internal static Application.LogCallback CustomCallback
        {
            get { return _customCallback; }
        }

        internal static IBundleNameProvider NameProvider
        {
            get
            {
                if (_nameProvider == null)
                    throw new System.Exception("Web Request factory doesnt initialized");

                return _nameProvider;
            }
        }

        internal static ICacheProvider CacheProvider
        {
            get
            {
                if (_nameProvider == null)
                    throw new System.Exception("Web Request factory doesnt initialized");
                return _cacheProvider;
            }
        }

        /// <summary>
        /// Clears the entry under the name provider's name for the url. WebRequestCached reads and
        /// writes under this same key.
        /// </summary>
        public void ClearCachedItem(string url)
        {
            CacheProvider.ClearCache(NameProvider.GetName(url));
        }

        /// <summary>
        /// Always empty, so no proxy address is ever found automatically.
        /// </summary>
        internal static string GetProxy()
        {
            return string.Empty;
        }
    }
}
