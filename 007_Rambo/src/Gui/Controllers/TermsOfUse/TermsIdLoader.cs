using System;
using System.Collections;
using Elravan.Log;
using UnityEngine;
using Elravan.SharedLogic;
using lanvetor;

namespace Rambo.Gui.Controllers.TermsOfUse
{
    /// <summary>
    /// Downloads a terms-of-use version id and reports it through the Loaded or Error event, then
    /// destroys its own GameObject. Create makes a bare GameObject carrying the loader. Start
    /// begins the download coroutine. Subscribers must therefore attach right after Create. Each
    /// run ends in CLose, so at most one outcome event is raised.
    /// </summary>
    public class TermsIdLoader : MonoBehaviour
    {
        private const string TermsIdUrl = "http://terms.example/nrc_terms_id.txt";
        private const float LoadingTimeout = 2f;

        /// <summary>
        /// Start with no-op handlers so they can be invoked even when nobody has subscribed.
        /// </summary>
        public event Action<TermsVersion> Loaded = a => { };
        public event Action<string> Error = a => { };

        private IEnumerator Loading()
        {
            using (WWW w = new WWW(TermsIdUrl))
            {
                float startTime = Time.unscaledTime;
                // Polls once per frame. Unscaled time keeps the 2-second limit independent of
                // Time.timeScale.
                while (!w.isDone)
                {
                    if (Time.unscaledTime - startTime > LoadingTimeout)
                    {
                        Error("Timeout");
                        CLose();
                        yield break;
                    }
                    yield return null;
                }

                if (w.error != null)
                {
                    Error(w.error);
                    CLose();
                    yield break;
                }

                // An exception thrown by a Loaded subscriber is also caught here and reported as a
                // parsing error.
                try
                {
                    TermsVersion termsVersion = TermsVersion.FromByteArray(w.bytes);
                    Loaded(termsVersion);
                }
                catch (Exception e)
                {
                    Tracer.LogError(e);
                    Error("Terms of use version parsing error!");
                }

                CLose();
            }
        }

        private void CLose()
        {
            // Dropping the handlers releases the subscribers before the object is destroyed.
            Loaded = null;
            Error = null;
            Destroy(gameObject);
        }

        private void Start()
        {
            StartCoroutine(Loading());
        }

        public static TermsIdLoader Create()
        {
            GameObject go = new GameObject();
            return go.AddComponent<TermsIdLoader>();
        }
    }
}
