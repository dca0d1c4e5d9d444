using System;

namespace Elravan.Common
{
    /// <summary>
    /// The container makes the service as soon as it is registered, not on its first use.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class InstantiateAtRegisterAttribute : Attribute
    {
    }
}
