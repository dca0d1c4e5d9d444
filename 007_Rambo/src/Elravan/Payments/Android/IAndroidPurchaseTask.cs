/*
 * Android purchase task that exposes the response code of its last error.
 */
using Elravan.Common;

namespace Elravan.Payments.Android
{
    interface IAndroidPurchaseTask : ICommonTask
    {
        int LastErrorResponseCode { get; }
    }
}
