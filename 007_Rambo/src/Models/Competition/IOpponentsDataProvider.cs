/*
 * Pairs a RequestData call with a DataIsReady event that carries a sequence of T.
 */
using System;
using System.Collections.Generic;
using Rambo.Social;

namespace Rambo.Models.Competition {
    
    public interface IOpponentsDataProvider<T> {
        event Action<IEnumerable<T>> DataIsReady;

        void RequestData();
    }

}
