/*
 * Handles the login init response by parsing its JSON body with the Haxe runtime and choosing one
 * outcome: a missing body, or a missing session or state, yields a DataError result; a server
 * dialog is handed to ServerDialogManager, which signals completion itself; an error field is
 * coerced into the result; otherwise the session, world state and related fields are exposed with
 * a NoError result. A parse failure marks the request with DataParseError and rethrows.
 */
using System;
using System.Collections.Generic;
using Elravan.Server;
using Elravan.Server.Result;
using haxe.lang;
using haxe.root;
using Elravan.Log;
using Rambo.Services.ViewServices;
using Array = haxe.root.Array;

namespace Rambo.Server
{
	internal class InitResponseHandler : global::Server.ResponseHandler
	{
		private IGuiManager _guiManager;

		public InitResponseHandler(IGuiManager guiManager)
		{
			_guiManager = guiManager;
		}

		public RequestResult Result { get; private set; }
		public HxObject HaxeObject { get; set; }
		public string SessionId { get; private set; }
		public HxObject WorldState { get; private set; }
		public Array Services { get; private set; }
		public Dictionary<string, string> PersonalMessages { get; private set; }
		public HxObject ClanData { get; private set; }
		public String[] AbGroup { get; private set; }
		public long Time { get; private set; }
		public HxObject Notifications { get; private set; }

		protected override void ProcessAction(HttpRequest request)
		{
			Tracer.Log("Init received: " + request.ResponseBody, TagType.Login);
			if(request.ResponseBody == null)
			{
				CreateErrorResult();
				ProcessDoneEvent(true);
				return;
			}

			try
			{
				HaxeObject = (HxObject)haxe.Json.parse(_request.ResponseBody);
			}
			catch(Exception exception)
			{
				request.SetError( Elravan.Network.LoaderErrorCode.DataParseError, exception.ToString() );
				// Rethrowing means ProcessDoneEvent is not raised on this path; the request
				// records the error before the exception leaves.
				throw;
			}

			Object haxeDialog = Reflect.field(HaxeObject, "dialog");
			if (haxeDialog != null)
			{
				ServerDialogData serverDialogData = JsonFx.Json.JsonReader.Deserialize<ServerDialogData>(haxe.Json.stringify(haxeDialog));
				ServerDialogManager dialogManager = new ServerDialogManager(_guiManager, serverDialogData);
				dialogManager.Complete += ProcessDoneEvent;
				dialogManager.ProcessAction();
				// Returns without setting Result; completion comes later from the dialog manager's
				// Complete event.
				return;
			}

			Object error = Reflect.field(HaxeObject, "error");
			if (error != null)
			{
				Result = JsonFx.Json.JsonReader.CoerceType<RequestResult>(_request.JsonBody);
				ProcessDoneEvent(true);
				return;
			}

			SessionId = (string)Reflect.field(HaxeObject, "sessionId");
			WorldState = (HxObject) Reflect.field(HaxeObject, "state");
			AbGroup = GetAbGroup(Reflect.field(HaxeObject, "abGroup"));
			ClanData = (HxObject) Reflect.field(HaxeObject, "clan");
			PersonalMessages = GetMessages(Reflect.field(HaxeObject, "messages"));
			// A missing services list becomes an empty array, and a missing time converts to 0.
			Services = (Array) Reflect.field(HaxeObject, "services") ?? new Array();
			Time = Convert.ToInt64(Reflect.field(HaxeObject, "time"));
			Notifications = (HxObject) Reflect.field(HaxeObject, "notifications");

			// Only sessionId and state are mandatory; clan and notifications may stay null and the
			// other fields fall back to empty values.
			if (SessionId == null || WorldState == null)
			{
				CreateErrorResult();
				ProcessDoneEvent(true);
				return;
			}

			Result = new RequestResult
			{
				Error = ServerError.NoError
			};

			ProcessDoneEvent(true);
		}

		private void CreateErrorResult()
		{
			Result = new RequestResult
			{
				Error = ServerError.DataError
			};
		}

		public string[] GetAbGroup(object src)
		{
			// A missing group yields an empty array; otherwise each element becomes its string
			// form, e.g. [3, "b"] gives ["3", "b"].
			if(src == null)
			{
				return new string[]{};
			}

			int index = 0;
			Array arr = (Array)src;
					
			var result = new string[arr.length];

			for (; index < arr.length; ++index)
			{
				result[index] = Runtime.toString(arr[index]);
			}

			return result;
		}

		public Dictionary<string, string> GetMessages(object src)
		{
			Dictionary<string, string> hash = new Dictionary<string, string>();
			if(src == null)
			{
				// Each field name of the object maps to its value's string form; a null source
				// gives an empty map.
				return hash;
			}

			int i = 0;
						
			for (Array array = Reflect.fields(src); i < array.length; ++i)
			{
			    string fld = Runtime.toString(array.__get(i));
			    hash[(string)array[i]] = Reflect.field(src, fld).ToString();
			}

			return hash;
		}
	}
}
