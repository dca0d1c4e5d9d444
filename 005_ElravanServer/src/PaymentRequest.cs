using Elravan.Network;
using Elravan.Server.Result;
using System.Collections.Generic;

namespace Elravan.Server
{
    public class PaymentRequest : HttpRequest
    {
        private JsonLoader<RequestResult> _loader;
        private readonly string _sessionId;
        private readonly string _receipt;
        private readonly Dictionary<string, string> _additionalParams;

        public RequestResult Result { get { return _loader.Data; } }

        public PaymentRequest(string sessionId, string receipt, Dictionary<string, string> additionalParams) : base(UrlType.Payment, "Payment request")
		{
		    _additionalParams = additionalParams;
            _sessionId = sessionId;
            _receipt = receipt;
        }

        protected override RequestLoader CreateLoader()
        {
            _loader = new JsonLoader<RequestResult>(_debugInfo, PrintLoadedData);
            return _loader;
        }

        /// <summary>
        /// Extra params go after sessionId and receipt as plain variables. A key equal to a base
        /// name appears twice in the field list instead of replacing it.
        /// </summary>
        protected override List<IHttpField> GenerateRequestFields()
        {
            var baseParams = new List<IHttpField>
            {
                new HttpVariable("sessionId", _sessionId),
                new HttpVariable("receipt", _receipt),
            };

            // A null map is allowed and means no extra fields.
            if (_additionalParams == null) return baseParams;

            foreach (var param in _additionalParams)
            {
                baseParams.Add(new HttpVariable(param.Key, param.Value));
            }

            return baseParams;
        }
    }
}
