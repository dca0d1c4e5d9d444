namespace Elravan.Network
{
    /// <summary>
    /// None means no error; Update checks against it to choose between the error and success paths.
    /// </summary>
    public enum LoaderErrorCode
    {
        None,
        Unspecified,
        Timeout,
        CrcMismatch,
        InvalidBundle,
        NullBundle,
        WrongJson
    }
}
