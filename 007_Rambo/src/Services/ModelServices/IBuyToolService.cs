/*
 * Buys map items or statues by id, each with an optional callback. A statue purchase also needs a
 * helper that gives an expiry time and collects the statue at a position, signalling done.
 */
using System;
using Elravan.Common;
using UnityEngine;

namespace Rambo.Services.ModelServices {
    public interface IBuyToolService : IModelService {
        void BuyStatue(string statueId, IStatueBuyToolHelper helper, Action callback = null);
        void BuyMapItem(string defId, Action callback = null);
    }

    public interface IStatueBuyToolHelper {
        double ExpireTime { get; }
        void CollectStatue(Vector2 position, Action done);
    }
}
