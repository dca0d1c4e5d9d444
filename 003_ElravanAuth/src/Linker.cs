/*
 * Brings the user's links in line with the server, then creates the links that are still missing.
 * Callers queue links with Add and then call Start. Start fetches the server's links, replaces the
 * local links in AuthData with them and drops pending links the server already has. It then gets a
 * key for each remaining link and, once every key has arrived, runs the create-link tasks in a
 * queue. Linked fires for each created link; Error fires when the fetch or a task fails.
 */
using Elravan.Common;
using Elravan.Network;
using Elravan.Social;
using System;
using System.Collections.Generic;

namespace Elravan.Auth
{
    /// <summary>
    /// Manage linking accounts to user ID.
    /// </summary>
    internal class Linker: IDisposable
    {
        public event Action<LinkData> Linked;
        public event Action<Linker> Error;

        private readonly AuthData _authData;
        private readonly AuthDataStorage _storage;
        private readonly List<LinkData> _linksToAdd = new List<LinkData>();
        
        private LinkGetter _linkGetter;
        private LinkKeyProvider _keyProvider;
        private  readonly TaskQueue<LinkTask> _queue = new TaskQueue<LinkTask>();

        public Linker(AuthData authData, AuthDataStorage storage, LinkKeyProvider keyProvider)
        {
            _keyProvider = keyProvider;
            _authData = authData;
            _storage = storage;
        }

        public void Add(SocialPlatform platform, string linkId)
        {
            // Only one pending link per platform is kept: a second Add for a platform already
            // queued is ignored, even when its id differs.
            if (IsLinkExist(platform))
                return;

            _linksToAdd.Add(new LinkData(platform, linkId));
        }

        public void Add(LinkData linkData)
        {
            Add(linkData.LinkCode, linkData.LinkId);
        }

        private bool IsLinkExist(SocialPlatform platform)
        {
            foreach (var data in _linksToAdd)
            {
                if (data.LinkCode == platform)
                    return true;
            }
            return false;
        }

        public void Start(Action onComplete)
        {
            _linkGetter = new LinkGetter(_authData.UserId, _authData.AuthKey);
            _linkGetter.Start(
                links =>
                {
                    _authData.ClearLinks();
                    foreach (var link in links)
                    {
                        _authData.SetLink(link);
                        for (var i = _linksToAdd.Count - 1; i >= 0; i--)
                        {
                            // A server link equal to a pending one already exists, so it leaves
                            // the pending list and is never re-created.
                            if (_linksToAdd[i] == link)
                            {
                                _linksToAdd.RemoveAt(i);
                                break;
                            }
                        }
                    }

                    // The loop iterates a copy because the key callback removes entries from
                    // _linksToAdd and, for ODIN links, runs before GetLinkKey returns; changing
                    // the list being enumerated would throw.
                    var pendingLinks = new List<LinkData>(_linksToAdd);

                    if (pendingLinks.Count == 0)
                    {
                        onComplete.Invoke();
                        return;
                    }

                    foreach (var linkData in pendingLinks)
                    {
                        _keyProvider.GetLinkKey(linkData, linkKey =>
                        {
                            var task = new LinkTask(_authData, _storage, linkData, linkKey);
                        
                            task.Complete += t => OnLinked(linkData);
                            task.Error += t => OnError();

                            _queue.Add(task);
                            _linksToAdd.Remove(linkData);

                            // The queue starts only when the last pending link has its key. For
                            // example, with three pending links the third callback starts it. If a
                            // key never arrives, nothing is sent and onComplete never fires.
                            if (_linksToAdd.Count == 0)
                            {
                                _queue.Complete += t => onComplete.Invoke();
                                _queue.Start();
                            }
                        });
                    }
                },
                errorCode => { OnError(); });
        }

        private void OnLinked(LinkData linkData)
        {
            if (Linked != null)
                Linked(linkData);
        }

        private void OnError()
        {
            if (Error != null)
                Error(this);
        }

        public void Dispose()
        {
            if (_linkGetter != null)
                _linkGetter.Dispose();
            _queue.StopImmediately();
            _queue.Clear();
        }
    }
}
