/*
 * Writes Adjust analytics calls (start, events, payments and push tokens) to the trace log under
 * the analytics tag instead of sending them anywhere. The constructor keeps the sandbox flag and
 * secret only for Init's log line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Log;

namespace Elravan.Adjust
{
    /// <summary>
    /// Attribution and event tracking through Adjust. The Adjust service is not reached from a
    /// headless player: the events are logged, and no attribution or deep link ever arrives.
    /// </summary>
    public class AdjustProvider
    {
        private readonly bool _sandbox;
        private readonly AdjustSecret _secret;

        public AdjustProvider(bool sandbox, AdjustSecret secret)
        {
            _sandbox = sandbox;
            _secret = secret;
        }

        public event Action<Dictionary<string, object>> AttributionChanged;

        public event Action<string> DeepLink;

        public void Init()
        {
            // A null secret logs 0 in place of its id.
            Tracer.Log("Adjust started" + (_sandbox ? " (sandbox)" : "") + ", secret " + (_secret != null ? _secret.Id : 0), TagType.ANALYTICS);
        }

        public void TrackEvent(string token, Dictionary<string, string> parameters)
        {
            Tracer.Log("Adjust event " + token + Format(parameters), TagType.ANALYTICS);
        }

        public void Payment(string token, double price, string currency, Dictionary<string, string> parameters)
        {
            Tracer.Log("Adjust payment " + token + " " + price + " " + currency + Format(parameters), TagType.ANALYTICS);
        }

        public void SetPushToken(string pushToken)
        {
            Tracer.Log("Adjust push token " + pushToken, TagType.ANALYTICS);
        }

        private static string Format(Dictionary<string, string> parameters)
        {
            // A null dictionary adds nothing. Otherwise the pairs are joined in the dictionary's
            // own order, e.g. level=5 and mode=pvp give " {level=5, mode=pvp}".
            return parameters == null ? "" : " {" + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value).ToArray()) + "}";
        }
    }
}
