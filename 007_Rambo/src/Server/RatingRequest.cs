using System;
using System.Collections.Generic;
using JsonFx.Json;
using Elravan.Network;
using Elravan.Resources;
using Elravan.Server;
using Rambo.Social;
using Rambo.Server;
using UnityEngine;

namespace Rambo.Server
{
    /// <summary>
    /// See HttpRequest for usage details.
    /// </summary>
    public class RatingRequest : HttpRequest
    {
        private readonly string _region;
        private List<PlayerGameData> _rating;

        private RequestLoader _loader;

        /// <summary>
        /// A null region sends no region field, so the server picks the default.
        /// </summary>
        public RatingRequest(string region = null)
            : base(UrlType.LoadRating, "Rating request")
        {
            _region = region;
        }

        public List<PlayerGameData> RatingList
        {
            get
            {
                // The converted list is cached. After a parse failure it stays null and is parsed
                // again on the next read.
                if (_rating != null)
                {
                    return _rating;
                }

                try
                {
                    var data = JsonReader.Deserialize<PlayerInfoResult[]>(_loader.RawData);
                    _rating = new List<PlayerGameData>();
                    foreach (var item in data)
                    {
                        // Each entry is wrapped with an empty string as the first PlayerGameData
                        // argument.
                        _rating.Add(new PlayerGameData(string.Empty, item));
                    }
                }
                catch (Exception ex)
                {
                    // A parse error is reported through Error and the getter returns null or a
                    // partly filled list.
                    if (Error != null)
                    {
                        Error(this);
                    }
                }

                return _rating;
            }
        }

        protected override RequestLoader CreateLoader()
        {
            _loader = base.CreateLoader();
            return _loader;
        }

        /// <summary>
        /// This method should provide all request fields which should be sent. It should return IHttpFields containing actual
        /// data to send common and your specific data.
        /// </summary>
        /// <returns>List of fields which should be sent to server.</returns>
        /// 
        protected override List<IHttpField> GenerateRequestFields()
        {
            var list = new List<IHttpField>();
            // The region is added only when it was given.
            if (_region != null)
            {
                list.Add(new HttpVariable("region", _region));
            }
            return list;
        }
    }
}
