/*
 * Keeps a ranked leaderboard of opponents plus the local player. It reloads from the server only
 * when a hash of opponents, identifier and state differs from the cached one, or the request
 * timeout has passed; otherwise it re-sorts the list it already has. Previous placements live in a
 * PlayerPrefs-backed cache, so movement since the last SavePlacement can be shown. Subclasses
 * supply the opponents, the loader and their own entry, and may override score, time, timeout,
 * identifier and state.
 */
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using Elravan.Utils;
using Rambo.Common;
using Rambo.Configuration;
using Rambo.SharedLogic;
using Rambo.Social;
using UnityEngine;

namespace Rambo.Services.ModelServices
{
    public abstract class PlayersTop<TPlayerData> : ContainerDependent, IEnumerable<TPlayerData> where TPlayerData : PlayerGameData
    {
        private List<TPlayerData> _top = new List<TPlayerData>();
        private PlayersTopCache _cache;
        private TPlayerData _ourData;
        /// <summary>
        /// Null until the first load, which makes the timeout count as passed.
        /// </summary>
        private float? _lastRequestTime;

        protected PlayersTop(IContainerDependent containerDependent)
        {
            containerDependent.ShareContainer(this);
        }

        public IEnumerator<TPlayerData> GetEnumerator()
        {
            return _top.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private ISharedLogic Logic
        {
            get { return Container.Use<ISharedLogic>(); }
        }

        private string TopType
        {
            get { return GetType().Name; }
        }

        protected abstract string[] Opponents { get; }

        private string UserId
        {
            get { return Logic.Data.self.userId; }
        }

        /// <summary>
        /// Recomputed at the start of Refresh and compared against the hash stored in the cache.
        /// </summary>
        private string Hash { get; set; }

        private PlayersTopCache Cache
        {
            // Created on first use. Refresh sets _cache to null after a hash change, so the next
            // access builds a new instance under the same key.
            get { return _cache ?? (_cache = CreateCache()); }
        }

        private bool IsHashChanged
        {
            get { return Hash != Cache.Hash; }
        }

        private bool IsTimeoutPassed
        {
            // Time.time is in seconds. With a timeout of 600 and the last request at 100, loading
            // is allowed again once Time.time exceeds 700.
            get { return !_lastRequestTime.HasValue || (Time.time > _lastRequestTime + RequestTimeout); }
        }

        private bool CanLoadPlayerData
        {
            get { return IsHashChanged || IsTimeoutPassed; }
        }

        protected virtual string Identifier
        {
            get { return string.Empty; }
        }

        protected virtual string State
        {
            get { return string.Empty; }
        }

        protected virtual int RequestTimeout
        {
            get
            {
                // A configured value of zero or less falls back to 600 seconds.
                var configTimeout = Config.Instance.TournamentTimeout;
                return configTimeout > 0 ? configTimeout : 600;
            }
        }

        public int Count
        {
            get { return _top.Count; }
        }

        protected abstract PlayersDataLoader<TPlayerData> CreatePlayersDataLoader(string[] players);

        protected abstract bool TryCreateOurPlayerData(out TPlayerData ourData);

        /// <summary>
        /// For example, type TournamentPlayersTop, user u1 and identifier e5 give
        /// "TournamentPlayersTop(u1):e5". An empty identifier leaves off the ":e5" part.
        /// </summary>
        private string GetCacheKey()
        {
            var key = string.Format("{0}({1})", TopType, UserId);
            return string.IsNullOrEmpty(Identifier)
                ? key
                : string.Format("{0}:{1}", key, Identifier);
        }

        private PlayersTopCache CreateCache()
        {
            return new PlayersTopCache(GetCacheKey());
        }

        /// <summary>
        /// Opponents are joined with commas, then Identifier and State are appended, so a change in
        /// any of them changes the hash.
        /// </summary>
        private string CalculateHash()
        {
            return Md5.GetHash(string.Join(",", Opponents) + Identifier + State);
        }

        /// <summary>
        /// The order is higher score first, then smaller time, then the local player ahead of an
        /// equal entry, and finally the reverse of PlayerGameData's own comparison.
        /// </summary>
        private void SortTop()
        {
            _top.Sort((l, r) =>
            {
                if (ReferenceEquals(l, r)) return 0;

                var lRating = GetScore(l);
                var rRating = GetScore(r);
                var lTime = GetTime(l);
                var rTime = GetTime(r);

                if (lRating != rRating) return rRating.CompareTo(lRating);
                if (lTime != rTime) return lTime.CompareTo(rTime);

                if (l.UserId == UserId) return -1;
                if (r.UserId == UserId) return 1;
                return r.CompareTo(l);
            });
        }

        /// <summary>
        /// Compares entries by MapId with the list saved by SavePlacement. With no saved list,
        /// every entry is new with change 0. An unsaved entry at index 2 of 5 gets change 3, and an
        /// entry saved at index 4 now at 1 gets change 3, meaning it moved up three places.
        /// </summary>
        private void UpdatePlacementChanges()
        {
            for (var i = 0; i < _top.Count; i++)
            {
                var info = _top[i];
                if (Cache.Top == null || !Cache.Top.Contains(info.MapId))
                {
                    info.NewInTop = true;
                    info.TopPlacementChange = (Cache.Top == null) ? 0 :  _top.Count - i;
                }
                else
                {
                    info.NewInTop = false;
                    info.TopPlacementChange = Cache.Top.IndexOf(info.MapId) - i;
                }
            }
        }

        private void UpdateHash()
        {
            Hash = CalculateHash();
        }

        /// <summary>
        /// Refreshes the local entry from the current player and clan before sorting, so its score
        /// is current even without a reload.
        /// </summary>
        private void UpdateOurData()
        {
            if (_ourData == null) return;

            _ourData.Init(Logic.Data.self, Logic.Clan);
        }

        private void UpdateTop()
        {
            UpdateOurData();
            SortTop();
            UpdatePlacementChanges();
        }

        /// <summary>
        /// The request time is stored when loading starts, not when it finishes.
        /// </summary>
        private ICancelable LoadOpponentsData(System.Action<IEnumerable<TPlayerData>> callback)
        {
            _lastRequestTime = Time.time;
            var loader = CreatePlayersDataLoader(Opponents);
            return loader.Load(callback);
        }

        protected virtual void InitializePlayerData(TPlayerData data)
        {
        }

        protected virtual int GetScore(TPlayerData data)
        {
            return data.Rating;
        }

        protected virtual long GetTime(TPlayerData data)
        {
            return 0;
        }

        /// <summary>
        /// Returns -1 when the player is not in the list.
        /// </summary>
        public int GetPlace(string playerId)
        {
            return _top.FindIndex(d => d.UserId == playerId);
        }

        public int GetOurPlace()
        {
            return GetPlace(UserId);
        }

        public void SavePlacement()
        {
            Cache.Top = _top.Select(info => info.MapId).ToList();
        }

        /// <summary>
        /// When no reload is due, the list is re-sorted and the callback runs at once. When the
        /// hash changed, the stored cache is cleared and dropped. Otherwise the loader's cancelable
        /// is returned, and cancelling it stops the loading queue.
        /// </summary>
        public ICancelable Refresh(System.Action callback)
        {
            UpdateHash();

            var cancelable = new CancelableAction(callback);

            if (!CanLoadPlayerData)
            {
                UpdateTop();
                cancelable.Handle();
                return cancelable;
            }

            if (IsHashChanged)
            {
                Cache.Clear();
                _cache = null;
            }

            return LoadOpponentsData(opponentsData =>
            {
                // The new hash is stored only once data has arrived, so an interrupted load still
                // counts as a hash change on the next Refresh.
                Cache.Hash = Hash;

                // The loaded opponents replace the previous list entirely.
                _top = opponentsData.LazyEach(InitializePlayerData).ToList();

                // The local entry is added only when the subclass can build one.
                if (TryCreateOurPlayerData(out _ourData))
                {
                    _top.Add(_ourData);
                    InitializePlayerData(_ourData);
                }

                UpdateTop();
                cancelable.Handle();
            });
        }
    }
}
