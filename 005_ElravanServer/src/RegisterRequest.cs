/*
 * Builds the registration request, sending key and sig, plus a tester field when requested. It
 * parses the JSON reply into an AuthResult exposed as Result.
 */
using System.Collections.Generic;
using Elravan.Network;
using Elravan.Server.Result;

namespace Elravan.Server
{
    public class RegisterRequest : HttpRequest
    {
        JsonLoader<AuthResult> _loader;
        private readonly string _key;
        private readonly string _sig;
        private readonly bool _isTester;

        public RegisterRequest(string key, string sig, bool isTester = false)
            : base(UrlType.Register, "Register request")
        {
            _key = key;
            _sig = sig;
            _isTester = isTester;
        }

        /// <summary>
        /// The loader exists only after CreateLoader has run; reading Result earlier dereferences a
        /// null loader.
        /// </summary>
        public AuthResult Result
        {
            get { return _loader.Data;}
        }

        protected override RequestLoader CreateLoader()
        {
            _loader = new JsonLoader<AuthResult>(_debugInfo, PrintLoadedData);
            return _loader;
        }

        protected override List<IHttpField> GenerateRequestFields()
        {
            var fields = new List<IHttpField>
            {
                new HttpVariable("key", _key),
                new HttpVariable("sig", _sig)
            };

            if (_isTester)
            {
                // Added only when true, so a non-tester request sends just key and sig; the value
                // is bool.ToString, "True".
                fields.Add(new HttpVariable("tester", _isTester.ToString()));
            }

            return fields;
        }
    }
}
