/*
 * Declares a transport view that departs from and arrives at path indexes. It has flags for
 * arriving and slowing down, and InitFx sets up its effects.
 */
using System;

using Elravan.Common;

using Rambo.Views.Behaviours;
using UnityEngine;
using Rambo.Views.Common;

namespace Rambo.Views.Transport
{
    public interface ITransportView : IView, IDisposable, IContainerDependent
    {
        bool Arriving { get; }
        bool Slowdown { get; }

        void Depart(int index, bool needToStop);
        void Arrive(TransportPath path, int index, bool instantly);
        void InitFx(EffectsController controller);
    }
}
