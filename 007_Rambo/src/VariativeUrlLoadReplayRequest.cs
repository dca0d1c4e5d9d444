/*
 * Replay load request whose base server address comes either from a named server type or from a
 * caller-supplied string. It overrides UrlTypeToUrl so that it answers only for the replay-loading
 * URL type, joining the base address with the replay path from configuration.
 */
using Elravan.Network;
using Rambo.Battle.Initialization;

namespace Rambo
{
    public class VariativeUrlLoadReplayRequest : LoadReplayRequest
    {
        public enum ReplayServerType
        {
            Local,
            Alpha,
            AlphaReserve,
            Prod,
            ProdReserve,
        }

        string _baseUrlString;
        
        /// <summary>
        /// The server type is turned into a base address once, here; an unknown value throws during
        /// construction.
        /// </summary>
        public VariativeUrlLoadReplayRequest(string battleId, ReplayServerType serverType) : base(battleId)
        {
            _baseUrlString = ServerTypeToUrl(serverType);
        }

        /// <summary>
        /// The string is kept as given, and the configured replay path is appended to it later.
        /// </summary>
        public VariativeUrlLoadReplayRequest(string battleId, string serverUrl) : base(battleId)
        {
            _baseUrlString = serverUrl;
        }

        /// <summary>
        /// Any type other than LoadReplayUrl throws. Otherwise the result is the stored base
        /// address followed by GetReplayUrl, read from the config instance on each call.
        /// </summary>
        protected override string UrlTypeToUrl(UrlType type)
        {
            if (type != UrlType.LoadReplayUrl)
            {
                throw new System.ArgumentException();
            }
            
            return _baseUrlString + Configuration.Config.Instance.GetReplayUrl;
        }
        
        string ServerTypeToUrl(ReplayServerType type)
        {
            switch (type)
            {
                case ReplayServerType.Local:         return "http://127.0.0.1:3000";
                case ReplayServerType.Alpha:         return "http://replays-alpha.example";
                case ReplayServerType.AlphaReserve:  return "http://replays-alpha.example";
                case ReplayServerType.Prod:          return "http://replays.example";
                case ReplayServerType.ProdReserve:   return "http://replays-reserve.example";
            }

            // Reached only by values outside the five named members, such as a cast integer.
            throw new System.ArgumentException("Unknown ReplayServerType " + type);
        }
    }
}
