using System;

namespace Elravan.Common
{
    /// <summary>
    /// The container makes the service as a component on a new GameObject of this name, kept
    /// across scene loads when dontDestroyOnLoad is set.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class CreateMonoObjectAttribute : Attribute
    {
        public CreateMonoObjectAttribute(string name, bool dontDestroyOnLoad)
        {
            Name = name;
            DontDestroyOnLoad = dontDestroyOnLoad;
        }

        public string Name { get; private set; }

        public bool DontDestroyOnLoad { get; private set; }
    }
}
