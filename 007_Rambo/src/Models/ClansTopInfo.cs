/*
 * Fetches ranked clan lists per region, caching each result and tracking the running request per
 * region so it can be stopped. A cached list is handed to the callback at once unless force is
 * set; otherwise a new request is started, and its result is cached and delivered on completion.
 */
using Rambo.Clans;
using Rambo.Common;
using lanvetor.rambo.clanData;
using System;
using System.Collections.Generic;

namespace Rambo.Models
{
    public class ClansTopInfo
    {
        private readonly Dictionary<string, List<ClanDataTopEntry>> _cachedClansDataTopEntries = new
            Dictionary<string, List<ClanDataTopEntry>>();

        private readonly Dictionary<string, ClansTopRequest> _clansTopRequests = new
            Dictionary<string, ClansTopRequest>();

        public ClansTopInfo()
        {
        }

        public Common.ICancelable GetClanDataTopEntries(string region, Action<List<ClanDataTopEntry>> onDone, bool force=false)
        {
            // Null and empty regions share the key "none" for caching and tracking, while the
            // request itself gets the raw region.
            string keyRegion = string.IsNullOrEmpty(region) ? "none" : region;
            
            var callback = new CancelableAction<List<ClanDataTopEntry>>(onDone);

            var request = new ClansTopRequest(region);

            if (force || _cachedClansDataTopEntries == null ||
                !_cachedClansDataTopEntries.ContainsKey(keyRegion))
            {
                request.Complete += _ =>
                {
                    List<ClanDataTopEntry> res = request.Entries;
                    ClansTopRequest tracked;
                    // A later call for the same region may have replaced this request, so only the
                    // still-tracked one is disposed; each completing request still writes the
                    // cache and notifies its own caller.
                    if (_clansTopRequests.TryGetValue(keyRegion, out tracked) && tracked == request)
                    {
                        DisposeClansTopRequest(keyRegion);
                    }

                    _cachedClansDataTopEntries[keyRegion] = res;
                    callback.Handle(res);
                };
                _clansTopRequests[keyRegion] = request;
                request.Start();
            }
            else
            {
                callback.Handle(_cachedClansDataTopEntries[keyRegion]);
            }

            // Returned so the caller can cancel delivery; on the cached path Handle has already
            // been called before this return.
            return callback;
        }


        public void DisposeAllClansTopRequests()
        {
            if (_clansTopRequests != null)
            {
                // The keys are copied first because disposing removes entries from the dictionary
                // being walked.
                foreach (var key in new List<string>(_clansTopRequests.Keys))
                {
                    DisposeClansTopRequest(key);
                }
            }
        }

        public void DisposeClansTopRequest(string region)
        {
            string keyRegion = string.IsNullOrEmpty(region) ? "none" : region;

            if (_clansTopRequests != null && _clansTopRequests.ContainsKey(keyRegion))
            {
                _clansTopRequests[keyRegion].Stop();
                _clansTopRequests[keyRegion] = null;
                _clansTopRequests.Remove(keyRegion);
            }
        }
    }
}
