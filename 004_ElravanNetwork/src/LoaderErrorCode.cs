namespace Elravan.Network
{
    /// <summary>
    /// None means no error; Update checks against it to choose between the error and success paths.
    /// </summary>
    public enum LoaderErrorCode
    {
        None,
        /// <summary>
        /// The same value as None, under the name the request classes test.
        /// </summary>
        NoError = None,
        Unspecified,
        Timeout,
        CrcMismatch,
        InvalidBundle,
        NullBundle,
        WrongJson,
        /// <summary>
        /// A failure inside the client, such as a reply that does not read as the expected type;
        /// HttpRequest does not retry it.
        /// </summary>
        InternalError,
        /// <summary>
        /// Every retry of a request failed.
        /// </summary>
        Connection,
        LoadError,
        JSON_BAD_FORMAT,
        DataParseError
    }
}
