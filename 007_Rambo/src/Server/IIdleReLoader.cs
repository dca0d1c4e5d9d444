/*
 * Takes an idle timeout in milliseconds and returns disposable blocks named by a token.
 */
using System;
using Elravan.Common;

namespace Rambo.Server {
    public interface IIdleReLoader : IServiceBase, IResettable {
        void Init(double timeoutMs);
        IDisposable Block(string tokenName);
    }
}
