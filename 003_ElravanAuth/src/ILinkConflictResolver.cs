/*
 * Shows a choice between two accounts and reports the chosen one.
 */
using System;

namespace Elravan.Auth
{
    public interface ILinkConflictResolver
    {
        void Show(AuthData current, AuthData other, Action<AuthData> onResolved, Action onCancel = null);
    }
}
