/*
 * Shared base for requests that hold a URL plus either form parameters with headers or a raw byte
 * body. The constructors chain down to the URL-only one and record which kind of payload was
 * given. The _form property turns the parameters and headers into a new WWWForm on each read, and
 * RequestBody exposes that form's encoded data.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using JsonFx.Json;

namespace Elravan.Network.WebRequestBridge
{
    internal abstract class WebRequestFormBased : WebRequestBase
    {
        /// <summary>
        /// Data cache.
        /// </summary>
        protected static ICacheProvider _cache;

        /// <summary>
        /// Bundle name generation.
        /// </summary>
        protected static IBundleNameProvider _nameProvider;

        /// <summary>
        /// Static: the helper from the most recent constructor that took one applies to the forms
        /// of all instances.
        /// </summary>
        protected static IHttpRequestHelper _helper;

        private readonly string _url;

        protected byte[ ] _binaryData;

        private IEnumerable<IHttpField> _paramsArray;
		private IEnumerable<UrlRequestHeader> _headers;
        private bool _haveForm = false;
        
        #region Constructors
        protected WebRequestFormBased( string url, IEnumerable<IHttpField> paramsArray, IEnumerable<UrlRequestHeader> headers ) :
            this( url ) 
        {
            _haveForm = true;
            _paramsArray = paramsArray;
            _headers = headers;
        }

        protected WebRequestFormBased( string url, IHttpRequestHelper helper, IEnumerable<IHttpField> paramsArray, IEnumerable<UrlRequestHeader> headers ) :
            this( url, paramsArray, headers )         
        {
            _helper = helper;
        }

        protected WebRequestFormBased( string url, byte[ ] binaryData ) :
            this( url ) 
        {
            _binaryData = binaryData;
        }

        protected WebRequestFormBased(string url)
        {
            _url = url;
        }

        /// <summary>
        /// Reads the factory's providers, which throw until WebRequestFactory.Init has run; an
        /// exception here leaves this type and its subclasses unusable for the rest of the run.
        /// </summary>
        static WebRequestFormBased()
        {
            _cache = WebRequestFactory.CacheProvider;
            _nameProvider = WebRequestFactory.NameProvider;
        }
        #endregion
        
        protected WWWForm _form
        {
            get
            {
                if( !_haveForm )
                    return null;

                var form = new WWWForm();
                long lastServerTime;

                foreach (var item in _paramsArray)
                {
                    string value = item.ContentToString();

                    if (value == null)
                        throw new Exception(string.Format("Field value is null for param '{0}'", item.Name));

                    form.AddField(item.Name, value, Encoding.UTF8);

                    // A field named createTime makes the helper add sendTime, with the server time
                    // it reports, right after that field.
                    if (item.Name == "createTime" && _helper != null && _helper.TryGetServerTime(out lastServerTime))
                    {
                        form.AddField("sendTime", lastServerTime.ToString(), Encoding.UTF8);
                    }
                }

                foreach (var header in _headers)
                {
                    form.headers.Add(header.HeaderType, header.Value);
                }

                return form;
            }
        }

        public override string Url { get { return _url; } }

        public override AssetBundle AssetBundle { get { return null; } }

        public override byte[] RequestBody
		{
			get
			{
                // Builds the form once for the check and again for its data; without form
                // parameters the body is empty.
                if (_form != null)
				    return _form.data;
                return new byte[0];
			}
		}               
    }
}
