/*
 * Fetches the game definitions over HTTP and keeps both the raw JSON text and its parsed form for
 * later tasks to read. OnExecute starts the request, and its Complete handler parses the body and
 * reports success. A request error or a parse failure reports a LoadingNodeFailedException
 * instead. Each handler detaches both events first, so a request reports only once.
 */
using System;
using Rambo.Configuration;
using Rambo.Initialization.Abstract;
using Rambo.Initialization.Promise;
using Elravan.Network;
using Elravan.Log;
using Elravan.Server;

namespace Rambo.Initialization.Tasks
{
	public class LoadDefinitionsTaskAsync : LoadingNodeAsync
	{
		private HttpRequest _request;

		protected override float GetTotalVolume()
		{
			return 6000;
		}

		public override string ErrorCode { get { return "LDT"; } }

		public string Definitions{ get; private set;} // definitions in JSON format
		/// <summary>
		/// Result of haxe.Json.parse on the response body, assigned only when parsing succeeds.
		/// </summary>
		public object ParsedDefinitionsJson{ get; private set;}

		protected override void OnExecute()
		{
			LoadRemoteDefs();
		}

		public void Stop()
		{
			if (_request != null)
			{
				_request.Stop();
			}
			// The field is cleared after stopping, so a second Stop does nothing.
			_request = null;
		}

		private void LoadRemoteDefs()
		{
			_request = new HttpRequest(UrlType.DEFINITIONS, "definitions", "GET", 1);
			_request.PrintLoadedData = false;
			_request.Complete += RequestOnComplete;
			_request.Error += RequestOnError;
			_request.Start();
		}

		private void RequestOnError(HttpRequest a)
		{
			_request.Complete -= RequestOnComplete;
			_request.Error -= RequestOnError;

			OnError(new LoadingNodeFailedException(this, null));
		}


		private void RequestOnComplete(HttpRequest a)
		{
			_request.Complete -= RequestOnComplete;
			_request.Error -= RequestOnError;

			try
			{
				SetDefinitions(_request.ResponseBody);
			}
			catch (Exception e)
			{
				// The request is marked with a JSON format error before the failure is reported,
				// so OnComplete never runs for a body that fails to parse.
				_request.SetError(LoaderErrorCode.JSON_BAD_FORMAT, e.ToString());

				OnError(new LoadingNodeFailedException(this, null));
				return;
			}

			OnComplete();
		}

		private void SetDefinitions(string definitions)
		{
			// Definitions is assigned before parsing, so after a parse failure it holds the bad
			// text while ParsedDefinitionsJson keeps its previous value.
			Definitions = definitions;
			ParsedDefinitionsJson = haxe.Json.parse(definitions);
		}
	}
}
