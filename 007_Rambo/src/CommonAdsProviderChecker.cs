/*
 * Reports any provider name as available, and the argument is never read.
 */
using Elravan.Common;

[InstantiateAtRegister]
public class CommonAdsProviderChecker : ServiceBase, IAdsProviderChecker
{
    public CommonAdsProviderChecker()
    {
        //silence
    }

    public bool IsProviderAvailable(string provider)
    {
        return true;
    }
}
