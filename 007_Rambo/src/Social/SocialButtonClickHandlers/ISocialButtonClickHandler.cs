/*
 * Declares a disposable handler with a single Handle action.
 */
using System;

namespace Rambo.Social.SocialButtonClickHandlers
{
    public interface ISocialButtonClickHandler : IDisposable
    {
        void Handle();
    }
}
