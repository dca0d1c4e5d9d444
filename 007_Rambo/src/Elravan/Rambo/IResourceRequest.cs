using System;
using Object = UnityEngine.Object;

namespace Elravan.Rambo
{
    /// <summary>
    /// A wait for one resource of a bundle; the bundle calls ResourceLoaded when it has it.
    /// </summary>
    public interface IResourceRequest
    {
        string ResourceName { get; }

        Type ResourceType { get; }

        void ResourceLoaded(Object resource);
    }
}
