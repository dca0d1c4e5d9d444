using Elravan.Network;
using System.Collections.Generic;
using Time = UnityEngine.Time;

namespace Elravan.Server
{
    /// <summary>
    /// Sends the account credentials with the logic build id. It uses the default raw loader, so
    /// read the reply through ResponseBody or JsonBody.
    /// </summary>
    public class InitRequest : HttpRequest
    {
        private readonly string _userId;
        private readonly string _authKey;
        private readonly string _logicBuildId;

        public InitRequest(string userId, string authKey, string logicBuildId)
            : base(UrlType.Init, ProcessingAction.Init.ToString())
        {
            _userId = userId;
            _authKey = authKey;
            _logicBuildId = logicBuildId;
        }

        protected override List<IHttpField> GenerateRequestFields()
        {
            // These fields come after platform, version, lang and requestId from the base.
            return new List<IHttpField>
            {
                new HttpVariable("userId", _userId),
                new HttpVariable("authKey", _authKey),
                new HttpVariable("logicBuildId",_logicBuildId),
            };
        }
    }
}
