// Stand-in of the Unity engine: WWW and WWWForm, web requests over real HTTP (HttpClient), polled by the scripts or yielded by coroutines.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>A url-encoded form: the fields added and the headers set on it.</summary>
	public class WWWForm
	{
		private readonly StringBuilder _data = new StringBuilder();
		private readonly Dictionary<string, string> _headers = new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } };

		public void AddField(string fieldName, string value)
		{
			AddField(fieldName, value, Encoding.UTF8);
		}

		public void AddField(string fieldName, string value, Encoding e)
		{
			if (_data.Length > 0)
				_data.Append('&');
			_data.Append(Encode(fieldName, e)).Append('=').Append(Encode(value ?? "", e));
		}

		public void AddField(string fieldName, int i)
		{
			AddField(fieldName, i.ToString());
		}

		public Dictionary<string, string> headers
		{
			get { return _headers; }
		}

		public byte[] data
		{
			get { return Encoding.ASCII.GetBytes(_data.ToString()); }
		}

		private static string Encode(string s, Encoding e)
		{
			var sb = new StringBuilder();
			foreach (var b in e.GetBytes(s))
			{
				var c = (char)b;
				if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '-' || c == '_' || c == '.' || c == '~')
					sb.Append(c);
				else
					sb.Append('%').Append(b.ToString("X2"));
			}
			return sb.ToString();
		}
	}

	/// <summary>
	/// A GET (no body) or POST (form or bytes) sent at construction. isDone turns true when the answer is in;
	/// error is then null or "&lt;status&gt; &lt;reason&gt;" / the connection failure. Yielding it waits until done.
	/// </summary>
	public class WWW : CustomYieldInstruction, IDisposable
	{
		private static readonly HttpClient _client = new HttpClient { Timeout = TimeSpan.FromMinutes(5) };

		private readonly string _url;
		private readonly CancellationTokenSource _cancel = new CancellationTokenSource();
		private readonly object _lock = new object();
		private volatile bool _isDone;
		private string _error;
		private byte[] _bytes = new byte[0];
		private Dictionary<string, string> _responseHeaders = new Dictionary<string, string>();
		private AssetBundle _assetBundle;
		private bool _disposed;

		public WWW(string url)
			: this(url, null, null)
		{
		}

		public WWW(string url, WWWForm form)
			: this(url, form.data, form.headers)
		{
		}

		public WWW(string url, byte[] postData)
			: this(url, postData, null)
		{
		}

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			_url = url;
			var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
			if (postData != null)
			{
				request.Content = new ByteArrayContent(postData);
				request.Content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
			}
			if (headers != null)
				foreach (var header in headers)
					SetHeader(request, header.Key, header.Value);
			Task.Run(() => Send(request));
		}

		/// <summary>Downloads the bundle (the versioned cache of the engine is not kept).</summary>
		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			return new WWW(url);
		}

		/// <summary>
		/// The crc is ignored here; Unity rejects a bundle whose CRC does not match.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version, uint crc)
		{
			return new WWW(url);
		}

		private static void SetHeader(HttpRequestMessage request, string name, string value)
		{
			if (string.Equals(name, "Content-Type", StringComparison.OrdinalIgnoreCase))
			{
				if (request.Content != null)
					request.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(value);
				return;
			}
			if (!request.Headers.TryAddWithoutValidation(name, value) && request.Content != null)
				request.Content.Headers.TryAddWithoutValidation(name, value);
		}

		private async Task Send(HttpRequestMessage request)
		{
			string error = null;
			byte[] body = new byte[0];
			var headers = new Dictionary<string, string>();
			try
			{
				using (request)
				using (var response = await _client.SendAsync(request, _cancel.Token).ConfigureAwait(false))
				{
					body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					headers["STATUS"] = "HTTP/" + response.Version + " " + (int)response.StatusCode + " " + response.ReasonPhrase;
					foreach (var h in response.Headers)
						headers[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
					foreach (var h in response.Content.Headers)
						headers[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
					if ((int)response.StatusCode >= 400)
						error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (OperationCanceledException)
			{
				error = _cancel.IsCancellationRequested ? "Request aborted" : "Request timeout";
			}
			catch (HttpRequestException e)
			{
				error = "Cannot connect to destination host (" + (e.InnerException ?? e).Message + ")";
			}
			catch (Exception e)
			{
				error = e.Message;
			}
			lock (_lock)
			{
				_error = error;
				_bytes = body;
				_responseHeaders = headers;
				_isDone = true;
			}
		}

		public string url
		{
			get { return _url; }
		}

		public bool isDone
		{
			get { return _isDone; }
		}

		public override bool keepWaiting
		{
			get { return !_isDone; }
		}

		/// <summary>
		/// Only 0 or 1 here; Unity reports the fraction downloaded so far.
		/// </summary>
		public float progress
		{
			get { return _isDone ? 1f : 0f; }
		}

		public string error
		{
			get
			{
				lock (_lock)
					return _error;
			}
		}

		public byte[] bytes
		{
			get
			{
				lock (_lock)
					return _bytes;
			}
		}

		public string text
		{
			get { return Encoding.UTF8.GetString(bytes); }
		}

		public Dictionary<string, string> responseHeaders
		{
			get
			{
				lock (_lock)
					return _responseHeaders;
			}
		}

		/// <summary>The downloaded data as a bundle; invalid data logs the engine's error and gives null.</summary>
		public AssetBundle assetBundle
		{
			get
			{
				if (!_isDone || _assetBundle != null)
					return _assetBundle;
				_assetBundle = AssetBundle.FromBytes(bytes, _url);
				return _assetBundle;
			}
		}

		public void Dispose()
		{
			if (_disposed)
				return;
			_disposed = true;
			if (!_isDone)
				_cancel.Cancel();
		}
	}
}
