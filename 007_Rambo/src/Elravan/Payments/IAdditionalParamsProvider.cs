using System.Collections.Generic;

namespace Elravan.Payments
{
    /// <summary>
    /// Extra fields sent with a payment request.
    /// </summary>
    public interface IAdditionalParamsProvider
    {
        Dictionary<string, string> GetParams(params object[] args);
    }
}
