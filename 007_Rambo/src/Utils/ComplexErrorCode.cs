using Elravan.Locale;
using Elravan.Network;
using Elravan.Server;

namespace Rambo.Utils
{
    /// <summary>
    /// An error shown to the player: the group of the failure, the server or loader error inside
    /// it, and the code of the loading step that failed. The number is the group's base plus the
    /// detail, e.g. BatchError with hashMismatch gives 10003; a step code follows after a dash.
    /// </summary>
    public class ComplexErrorCode
    {
        private const string MessageKey = "error_code_message";

        private readonly int _detailCode;
        private readonly string _nodeCode;

        public ComplexErrorCode(GameErrorCode gameErrorCode)
        {
            GameErrorCode = gameErrorCode;
        }

        public ComplexErrorCode(GameErrorCode gameErrorCode, ServerError serverErrorCode)
            : this(gameErrorCode, serverErrorCode, null)
        {
        }

        public ComplexErrorCode(GameErrorCode gameErrorCode, ServerError serverErrorCode, string nodeCode)
        {
            GameErrorCode = gameErrorCode;
            ServerErrorCode = serverErrorCode;
            _detailCode = (int)serverErrorCode;
            _nodeCode = nodeCode;
        }

        public ComplexErrorCode(GameErrorCode gameErrorCode, LoaderErrorCode loaderErrorCode)
        {
            GameErrorCode = gameErrorCode;
            _detailCode = (int)loaderErrorCode;
        }

        public ComplexErrorCode(GameErrorCode gameErrorCode, string nodeCode)
        {
            GameErrorCode = gameErrorCode;
            _nodeCode = nodeCode;
        }

        public GameErrorCode GameErrorCode { get; private set; }

        /// <summary>
        /// None when the failure did not come from the server.
        /// </summary>
        public ServerError ServerErrorCode { get; private set; }

        /// <summary>
        /// The number the player can report, e.g. "110000-GS".
        /// </summary>
        public string ErrorCode
        {
            get
            {
                var code = ((int)GameErrorCode + _detailCode).ToString();
                return string.IsNullOrEmpty(_nodeCode) ? code : code + "-" + _nodeCode;
            }
        }

        /// <summary>
        /// The dialog text with the code in it.
        /// </summary>
        public string Message
        {
            get
            {
                return Locale.ContainsKey(MessageKey)
                    ? (string)MessageKey.Localize(ErrorCode)
                    : "Error code: " + ErrorCode;
            }
        }

        public override string ToString()
        {
            return ErrorCode;
        }
    }
}
