using System;

namespace Elravan.Common
{
    /// <summary>
    /// Marks a method that handles an event of the game's event dispatcher.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class EventHandlerAttribute : Attribute
    {
    }
}
