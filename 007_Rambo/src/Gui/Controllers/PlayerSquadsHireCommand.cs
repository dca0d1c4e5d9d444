/*
 * Base for squad hire commands, whose subclasses implement Hire. The buffer and shared logic are
 * resolved from the container on each access, so the container must be set before Hire runs.
 */
using Rambo.Common;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using System;

namespace Rambo.Gui.Controllers
{
    public abstract class PlayerSquadsHireCommand : ContainerDependent
    {
        public abstract void Hire(Action callback);

        protected TroopBuffer TroopBuffer
        {
            get { return Container.Use<ITroopBufferProvider>().PlayerSquadsBuffer; }
        }

        protected ISharedLogic Logic
        {
            get { return Container.Use<ISharedLogic>(); }
        }
    }
}
