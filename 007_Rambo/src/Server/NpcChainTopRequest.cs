/*
 * Builds a request for a top list tied to a slot and a score id among a given set of users, and
 * turns the loaded JSON into NpcChainTopEntry objects. The constructor fixes the three inputs, and
 * GenerateRequestFields sends them as "slot", "id" and a JSON "users" field. CreateLoader keeps
 * the loader that the base class creates, so RatingList can later read its raw data. RatingList is
 * meant to be read after the request has loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JsonFx.Json;
using Elravan.Network;
using Elravan.Resources;
using Elravan.Server;
using Elravan.Social;
using UnityEngine;

namespace Rambo.Server
{
    /// <summary>
    /// See HttpRequest for usage details.
    /// </summary>
    public class NpcChainTopRequest : HttpRequest
    {
        private readonly string _slotId;
        private readonly string _scoreId;
        private readonly string[] _users;

        private List<NpcChainTopEntry> _rating;

        private RequestLoader _loader;

        /// <summary>
        /// All three arguments are required, and a null one throws ArgumentNullException before any
        /// field is set.
        /// </summary>
        public NpcChainTopRequest( string slotId, string scoreId, string[] users ) : base( UrlType.NpcChainTop, "NpcChainTop request" )
        {
            if( slotId == null )
            {
                throw new ArgumentNullException( "slotId" );
            }

            if (scoreId == null)
            {
                throw new ArgumentNullException("scoreId");
            }

            if( users == null ) 
            {
                throw new ArgumentNullException( "users" );
            }

            _users = users;
            _slotId = slotId;
            _scoreId = scoreId;
        }

        /// <summary>
        /// Parses the loader's raw data on the first successful read and caches the list. If
        /// parsing throws, the Error event is raised and null is returned, so the next read parses
        /// again.
        /// </summary>
        public List<NpcChainTopEntry> RatingList
        {
            get
            {
                if( _rating != null ) 
                {
                    return _rating;
                }

                try 
                {
                    _rating = JsonReader.Deserialize<NpcChainTopEntry[]>(_loader.RawData).ToList();
                }
                catch( Exception ex ) 
                {
                    if( Error != null ) 
                    {
                        Error( this );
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
        protected override List<IHttpField> GenerateRequestFields()
        {
            var list = new List<IHttpField>
            {
                new HttpVariable( "slot", _slotId ),
                new HttpVariable( "id", _scoreId ),
                new HttpJson( "users", _users )
            };
            return list;
        }
    }
}
