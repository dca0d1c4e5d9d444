using System.Collections.Generic;
using System.Text;
using Elravan.SharedLogic;
using Time = UnityEngine.Time;
using Elravan.Network;

namespace Elravan.Server
{
    /// <summary>
    /// Sends a list of batch items as one JSON array in the "batch" field, under the Batch action
    /// name.
    /// </summary>
    public class BatchRequest : HttpRequest
    {
        protected readonly string _sessionId;
        protected readonly string _batch;
        protected readonly bool _unsent;

        public BatchRequest(string sessionId, IEnumerable<BatchItem> batch, bool includeDescription, bool unsent) : base(UrlType.Common, ProcessingAction.Batch.ToString())
        {
            _sessionId = sessionId;
            // The batch is serialized once here, so later changes to the source items do not reach
            // the request.
            _batch = SerializeBatch(batch, includeDescription);
            _unsent = unsent;
            // Opts in to the createTime field. It is still sent only when the global switch is on
            // and the helper reports a server time.
            EnableAddingTime();
        }

        private string SerializeBatch(IEnumerable<BatchItem> batch, bool includeDescription)
        {
            var sb = new StringBuilder();
            var first = true;
            sb.Append('[');
            // An empty sequence yields "[]", which is not empty, so the batch field is still sent.
            foreach (var batchItem in batch)
            {
                if (first)
                {
                    first = false;
                }
                else
                {
                    sb.Append(",");
                }

                sb.Append(batchItem.ToJson(includeDescription));
            }

            sb.Append(']');
            return sb.ToString();
        }

        protected override List<IHttpField> GenerateRequestFields()
        {
            var result = new List<IHttpField>();
            if (!string.IsNullOrEmpty(_batch))
            {
                result.Add(new HttpVariable("batch", _batch));
            }

            if (!string.IsNullOrEmpty(_sessionId))
            {
                result.Add(new HttpVariable("sessionId", _sessionId));
            }

            // Added only when true, so the server sees the field absent rather than "False".
            if (_unsent)
            {
                result.Add(new HttpVariable("unsent", _unsent.ToString()));
            }

            return result;
        }
    }
}
