/*
 * Wraps WebClient's event-based asynchronous calls in RSG promises. Each method creates a pending
 * Promise<string>, hooks the matching Completed event to reject it with the reported error or
 * resolve it with the response text, starts the request and returns the promise at once. Upload
 * replies arrive as bytes and are decoded as UTF-8. The two JSON posting methods send the body as
 * UTF-8 with a JSON content type, and the game-server variant also adds a signing header.
 */
using RSG;
using System;
using System.Net;
using System.Text;

public class PromiseNetworking
{
    public static IPromise<string> DownloadString(string url)
    {
        Promise<string> promise = new Promise<string>();
        using (var webClient = new WebClient())
        {
            // The handler is attached before the request starts, so the completion always reaches
            // it; Error is checked first because reading Result on a failed request throws.
            webClient.DownloadStringCompleted += (s, ev) => {
                if (ev.Error != null)
                    promise.Reject(ev.Error);
                else
                    promise.Resolve(ev.Result);
            };
            // Sends the process's default credentials to servers that ask for authentication.
            webClient.Credentials = CredentialCache.DefaultCredentials;
            webClient.DownloadStringAsync(new Uri(url));
        }
        return promise;
    }

    /// <summary>
    /// Posts the name/value pairs as a form body and resolves with the reply decoded as UTF-8.
    /// </summary>
    public static IPromise<string> UploadValues(string url,
        System.Collections.Specialized.NameValueCollection mparams)
    {
        Promise<string> promise = new Promise<string>();
        using (var webClient = new WebClient())
        {
            webClient.UploadValuesCompleted += (s, ev) => {
                if (ev.Error != null)
                    promise.Reject(ev.Error);
                else
                    promise.Resolve(Encoding.UTF8.GetString(ev.Result));
            };
            webClient.Credentials = CredentialCache.DefaultCredentials;
            webClient.UploadValuesAsync(new Uri(url), mparams);
        }
        return promise;
    }

    public static IPromise<string> PostDataForGameServer(string url, string reqData)
    {
        Promise<string> promise = new Promise<string>();
        using (var webClient = new WebClient())
        {
            webClient.Headers.Add("Content-Type", "application/json; charset=utf-8");
            // The x-sign-token is an MD5 hash of a fixed key string joined to reqData, so the
            // signed text and the body sent below must be the same string.
            webClient.Headers.Add("x-sign-token", Elravan.Utils.Md5.GetHash("secret_key" + reqData));
            webClient.UploadDataCompleted += (s, ev) => {
                if (ev.Error != null)
                    promise.Reject(ev.Error);
                else
                    promise.Resolve(Encoding.UTF8.GetString(ev.Result));
            };
            webClient.Credentials = CredentialCache.DefaultCredentials;
            webClient.UploadDataAsync(new Uri(url), Encoding.UTF8.GetBytes(reqData));
        }
        return promise;
    }

    /// <summary>
    /// Same request as PostDataForGameServer, but without the signing header.
    /// </summary>
    public static IPromise<string> PostData(string url, string reqData)
    {
        Promise<string> promise = new Promise<string>();
        using (var webClient = new WebClient())
        {
            webClient.Headers.Add("Content-Type", "application/json; charset=utf-8");
            webClient.UploadDataCompleted += (s, ev) => {
                if (ev.Error != null)
                    promise.Reject(ev.Error);
                else
                    promise.Resolve(Encoding.UTF8.GetString(ev.Result));
            };
            webClient.Credentials = CredentialCache.DefaultCredentials;
            webClient.UploadDataAsync(new Uri(url), Encoding.UTF8.GetBytes(reqData));
        }
        return promise;
    }
}
