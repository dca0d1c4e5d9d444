/*
 * Event payload naming a disposed view's type and instance, both fixed at construction.
 */
using System;
using Rambo.Services.ModelServices.Events;

namespace Rambo.Gui
{
    public class ViewDisposeEvent : IEvent
    {
        public ViewDisposeEvent(Type viewType, IView instance)
        {
            ViewType = viewType;
            Instance = instance;
        }
        public Type ViewType { get; private set; }
        public IView Instance { get; private set; }
    }
}
