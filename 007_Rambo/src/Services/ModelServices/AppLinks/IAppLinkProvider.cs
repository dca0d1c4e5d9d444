/*
 * A disposable app link source with Init and a GotAppLink event that carries a string.
 */
using System;

namespace Rambo.Services.ModelServices.AppLinks
{
    public interface IAppLinkProvider : IDisposable
    {
        event Action<string> GotAppLink;
        void Init();
    }
}
