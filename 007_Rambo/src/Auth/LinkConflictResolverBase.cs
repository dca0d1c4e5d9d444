using System;
using Elravan.Auth;
using Elravan.Log;

namespace Rambo.Auth
{
    /// <summary>
    /// Shows the choice between two accounts when a link finds the platform already bound to
    /// another one. Prepare gathers what the dialog shows and calls ShowDialog when it is ready;
    /// the choice goes back through CallResolved, once.
    /// </summary>
    public abstract class LinkConflictResolverBase : ILinkConflictResolver
    {
        private Action<AuthData> _onResolved;

        public virtual void Show(AuthData current, AuthData other, Action<AuthData> onResolved, Action onCancel = null)
        {
            _onResolved = onResolved;
            Prepare(current, other);
        }

        protected abstract void Prepare(AuthData current, AuthData other);

        protected virtual void ShowDialog()
        {
            Tracer.Log("Link conflict: " + GetType().Name, TagType.Auth);
        }

        protected void CallResolved(AuthData selected)
        {
            var onResolved = _onResolved;
            _onResolved = null;
            if (onResolved != null)
            {
                onResolved(selected);
            }
        }
    }
}
