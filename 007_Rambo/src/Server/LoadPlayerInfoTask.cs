/*
 * Wraps a player info request as a rating task. Start either completes at once for no ids, or
 * sends the request and waits for it. Success copies the request's results into PlayerInfos before
 * Complete is raised. Any failure, including an exception while reading the results, ends in
 * Error. Stop detaches from the request and aborts it.
 */
using System;
using System.Collections.Generic;
using Elravan.Server;
using Rambo.Clans.Data;

namespace Rambo.Server
{
    /// <summary>
    /// Loads the player infos of a list of users; PlayerInfos holds them, by user id, once the
    /// task is complete. An empty list completes at once.
    /// </summary>
    public class LoadPlayerInfoTask : IRatingTask
    {
        private readonly string[] _userIds;
        private PlayerInfoRequest<PlayerInfoResult> _request;

        public LoadPlayerInfoTask(string[] userIds)
        {
            _userIds = userIds;
            // Starts empty, so readers never see null even when no request is made.
            PlayerInfos = new Dictionary<string, PlayerInfoResult>();
        }

        public Dictionary<string, PlayerInfoResult> PlayerInfos { get; private set; }

        public Action<IRatingTask> Complete { get; set; }
        public Action<IRatingTask> Error { get; set; }

        public void Start()
        {
            if (_userIds == null || _userIds.Length == 0)
            {
                // Complete is raised synchronously from inside Start here.
                OnComplete();
                return;
            }

            _request = new PlayerInfoRequest<PlayerInfoResult>(_userIds);
            _request.Complete += OnRequestComplete;
            _request.Error += OnRequestError;
            _request.Start();
        }

        public void Stop()
        {
            // Stop before Start, or after the request has finished, does nothing.
            if (_request == null)
                return;

            // Handlers are removed before stopping, so an aborted request raises no callback on
            // this task.
            _request.Complete -= OnRequestComplete;
            _request.Error -= OnRequestError;
            _request.Stop();
            _request = null;
        }

        private void OnRequestComplete(HttpRequest request)
        {
            Dictionary<string, PlayerInfoResult> infos;
            try
            {
                // Reading the results may throw; that case is turned into an error below.
                infos = _request.PlayerInfos;
            }
            catch (Exception)
            {
                // The request has marked itself failed; the task fails with it.
                OnRequestError(request);
                return;
            }

            // The request is dropped before Complete runs, so a later Stop does nothing.
            _request = null;
            // A null result keeps the empty dictionary.
            if (infos != null)
                PlayerInfos = infos;
            OnComplete();
        }

        private void OnRequestError(HttpRequest request)
        {
            // Cleared first, so a later Stop does not try to abort a failed request.
            _request = null;
            if (Error != null)
                Error(this);
        }

        private void OnComplete()
        {
            if (Complete != null)
                Complete(this);
        }
    }
}
