/*
 * Sends HTTP requests through HttpClient on the thread pool and hands the result to a caller that
 * polls. A Request is built from a method, an address, an optional body and headers. Send prepares
 * a fresh client and message and queues the blocking call. The worker fills exactly one of
 * response or exception and only then sets isDone. The Response copies the status, reason phrase,
 * whole body and all headers before the reply is disposed, so it outlives the connection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using UnityEngine;

namespace Elravan.Network.WebRequestBridge.UniWeb
{
    /// <summary>
    /// The HTTP client under the UniWeb back end. A Request runs on a worker thread after Send and
    /// is polled through isDone from the frame loop.
    /// </summary>
    public static class HTTP
    {
        public class Request
        {
            /// <summary>
            /// Proxy of every request sent afterwards; null sends directly.
            /// </summary>
            public static Uri proxy;

            private readonly string _method;
            private readonly Dictionary<string, string> _headers = new Dictionary<string, string>();
            private readonly byte[] _body;
            /// <summary>
            /// Volatile and written last in the worker's finally block, so a frame loop that reads
            /// true also sees the response or exception written before it.
            /// </summary>
            private volatile bool _isDone;

            public Uri uri;

            /// <summary>
            /// Seconds before the request fails with a TimeoutException; zero or less waits forever.
            /// </summary>
            public float timeout;

            public Exception exception;

            public Response response;

            /// <summary>
            /// A connection kept open after an upgrade; this client never upgrades one.
            /// </summary>
            public IDisposable upgradedConnection;

            public Request(string method, string uri)
            {
                _method = method;
                this.uri = new Uri(uri);
            }

            public Request(string method, string uri, byte[] bytes) : this(method, uri)
            {
                _body = bytes;
            }

            /// <summary>
            /// Copied into the request's own dictionary, so later changes to the caller's
            /// dictionary don't reach the request.
            /// </summary>
            public Request(string method, string uri, Dictionary<string, string> headers, byte[] bytes) : this(method, uri, bytes)
            {
                foreach (var header in headers)
                    _headers[header.Key] = header.Value;
            }

            /// <summary>
            /// POSTs the form's data with the form's headers.
            /// </summary>
            public Request(string uri, WWWForm form) : this("POST", uri, form.headers, form.data)
            {
            }

            public bool isDone
            {
                get { return _isDone; }
            }

            public void Send()
            {
                // The handler, client and message are new for each Send, so changing proxy or
                // timeout affects only requests sent afterwards. The worker disposes the client
                // and message when done.
                var handler = new HttpClientHandler();
                if (proxy != null)
                {
                    handler.Proxy = new WebProxy(proxy);
                    handler.UseProxy = true;
                }

                var client = new HttpClient(handler);
                // Example: 2.5 gives a 2.5-second limit, while 0 or a negative value removes the
                // limit.
                if (timeout > 0)
                    client.Timeout = TimeSpan.FromSeconds(timeout);
                else
                    client.Timeout = Timeout.InfiniteTimeSpan;

                var message = new HttpRequestMessage(new HttpMethod(_method), uri);
                if (_body != null)
                    message.Content = new ByteArrayContent(_body);

                foreach (var header in _headers)
                {
                    // Names such as Content-Type are refused by the request headers and go to the
                    // content headers instead. Without a body such a header is dropped.
                    if (!message.Headers.TryAddWithoutValidation(header.Key, header.Value) && message.Content != null)
                        message.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }

                ThreadPool.QueueUserWorkItem(_ =>
                {
                    try
                    {
                        // The worker thread blocks here until the reply arrives. The Response
                        // reads the body before the reply is disposed.
                        using (var reply = client.SendAsync(message).GetAwaiter().GetResult())
                            response = new Response(reply);
                    }
                    catch (OperationCanceledException)
                    {
                        // HttpClient reports its own timeout as a cancellation, which is turned
                        // into a TimeoutException naming the address.
                        exception = new TimeoutException("request timeout: " + uri);
                    }
                    catch (Exception e)
                    {
                        exception = e;
                    }
                    finally
                    {
                        client.Dispose();
                        message.Dispose();
                        _isDone = true;
                    }
                });
            }
        }

        public class Response : IDisposable
        {
            internal Response(HttpResponseMessage reply)
            {
                status = (int)reply.StatusCode;
                message = reply.ReasonPhrase;
                // Reads the whole body synchronously on the worker thread, so the Response holds
                // all of it in memory.
                Bytes = new ResponseBytes(reply.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult());

                headers = new Headers();
                // Content headers come after the message headers and Set overwrites, so a name
                // present in both keeps the content value. Several values of one header become one
                // string, e.g. a and b become "a, b".
                foreach (var header in reply.Headers.Concat(reply.Content.Headers))
                    headers.Set(header.Key, string.Join(", ", header.Value.ToArray()));
            }

            public int status;

            public string message;

            public Headers headers;

            public ResponseBytes Bytes { get; private set; }

            /// <summary>
            /// The body decoded as UTF-8, or null once disposed.
            /// </summary>
            public string Text
            {
                get { return Bytes.Data == null ? null : Encoding.UTF8.GetString(Bytes.Data); }
            }

            public AssetBundleCreateRequest AssetBundleCreateRequest()
            {
                return AssetBundle.LoadFromMemoryAsync(Bytes.Data);
            }

            /// <summary>
            /// Drops only the body array. Status, message and headers stay readable, and Text then
            /// returns null.
            /// </summary>
            public void Dispose()
            {
                Bytes.Data = null;
            }
        }

        public class ResponseBytes
        {
            internal ResponseBytes(byte[] data)
            {
                Data = data;
            }

            public byte[] Data { get; internal set; }
        }

        /// <summary>
        /// Response headers by name, ignoring case.
        /// </summary>
        public class Headers
        {
            private readonly Dictionary<string, string> _values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

            public ICollection<string> Keys
            {
                get { return _values.Keys; }
            }

            public string Get(string name)
            {
                string value;
                // Returns null for a header the reply didn't carry.
                return _values.TryGetValue(name, out value) ? value : null;
            }

            internal void Set(string name, string value)
            {
                _values[name] = value;
            }
        }
    }
}
