/*
 * A ticking service with global and local tick schedulers, a DayChanged event and StartTicking.
 */
using System;
using JetBrains.Annotations;
using Elravan.Common;

namespace Rambo.Services.ModelServices {
	internal interface ITickingService : IModelService, IViewService {
        ITickScheduler Global { get; }
        ITickScheduler Local { get; }
        event Action DayChanged;
	    void StartTicking();
	}
}
