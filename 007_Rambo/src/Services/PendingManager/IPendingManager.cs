/*
 * Await pairs a PendingEvent with an action to run for it.
 */
using System;
using JetBrains.Annotations;
using Elravan.Common;

namespace Rambo.Services.PendingManager {
    public interface IPendingManager : IViewService, IModelService, IResettable {
        void Await(PendingEvent pendingEvent, Action action);
    }
}
