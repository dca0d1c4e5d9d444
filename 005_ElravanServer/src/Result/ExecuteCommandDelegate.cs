using System;

namespace Elravan.Server.Result
{
    /// <summary>
    /// Runs a client command in the shared logic; callback gets the command's result.
    /// </summary>
    public delegate void ExecuteCommandDelegate<T>(string name, T args, Action<object> callback);
}
