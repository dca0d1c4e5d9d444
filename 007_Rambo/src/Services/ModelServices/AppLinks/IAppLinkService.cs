/*
 * Registers link providers through factories and handles stored links.
 */
using System;

namespace Rambo.Services.ModelServices.AppLinks
{
    public interface IAppLinkService : IDisposable {
        void RegisterLinkProvider<T>(Func<T> factory) where T : IAppLinkProvider;
        void HandleStoredLinks();
    }
}
