using System.Collections;
using Elravan.Auth;
using UnityEngine;

namespace Elravan.Notifications
{
    /// <summary>
    /// Runs the account's authorization (link refresh and social logins) on the next frame, once
    /// the start has finished, then goes away.
    /// </summary>
    public class AuthorizationCoroutine : MonoBehaviour
    {
        private IAuthManager _authManager;

        public static AuthorizationCoroutine Create(IAuthManager authManager)
        {
            var coroutine = new GameObject("AuthorizationCoroutine").AddComponent<AuthorizationCoroutine>();
            coroutine._authManager = authManager;
            return coroutine;
        }

        private IEnumerator Start()
        {
            yield return null;

            _authManager.Auth();
            Destroy(gameObject);
        }
    }
}
