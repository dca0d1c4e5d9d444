/*
 * Reads and writes player and clan state as JSON through the game server's dev-tools endpoint and
 * a local clan schema API. Request bodies are built by string concatenation. userId is inserted
 * without quotes, so it must already be a JSON value such as a number, and state must be JSON
 * text. Replies are parsed with JsonFx into dictionaries, and the wanted part is turned back into
 * indented text by SerializeJson. Player calls are signed through PostDataForGameServer and sent
 * to the URL from GetBaseUrl; clan calls are posted unsigned to a fixed local clans path.
 */
using JsonFx.Json;
using Elravan.Auth;
using Elravan.Locale;
using Elravan.Log;
using Rambo;
using Rambo.Configuration;
using RSG;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;

public class StateImporter
{
    public IPromise<string> GetState(string userId)
    {
        var localMethod = "exec";
        var executeMethodId = "editState";
        // With userId 42 the body is
        // {"method":"exec","params":{"methodId":"editState","params":{"state":{},"userId":42}}},
        // and the reply's params.state is taken as the result.
        string reqData = "{\"method\":\"" + localMethod + "\",\"params\":{\"methodId\":\"" + executeMethodId + "\",\"params\":{\"state\":{},\"userId\":" + userId + "}}}";
        return PromiseNetworking.PostDataForGameServer(GetBaseUrl(), reqData)
            .Then(s =>
            {
                var response = JsonReader.Deserialize<Dictionary<string, System.Object>>(s);
                // The reply must have a params object holding state; a missing key or another
                // shape throws inside Then and is logged by the Catch below.
                var result = (Dictionary<string, System.Object>)response["params"];
                return SerializeJson(result["state"]);
            })
            .Catch(e => {
                Tracer.LogError(e.ToString(), LoggerTags.ServerErrors);
            });
    }

    public IPromise<string> GetClanState(string clanId)
    {
        var localMethod = "download";
        string reqData = "{\"method\":\"" + localMethod + "\"}";
        // The clan id is appended to the path, and the body only names the download method.
        return PromiseNetworking.PostData("http://localhost:8080/schema_api/1/clans/" + clanId, reqData)
            .Then(s =>
            {
                var response = JsonReader.Deserialize<Dictionary<string, System.Object>>(s);
                // The reply's result member is returned as indented JSON text.
                return SerializeJson(response["result"]);
            })
            .Catch(e => {
                Tracer.LogError(e.ToString(), LoggerTags.ServerErrors);
            });
    }

    public IPromise LoadClanState(string clanId, string state)
    {
        string localMethod = "upload";
        // state is spliced in verbatim as the params.state value, so it must be well-formed JSON
        // text.
        string reqData = "{\"method\":\"" + localMethod + "\", \"params\":{\"state\":" + state + "}} ";
        return PromiseNetworking.PostData("http://localhost:8080/schema_api/1/clans/" + clanId, reqData)
            .Then(s =>
            {
                // The reply body is ignored; only success or failure is passed on.
                return Promise.Resolved();
            })
            .Catch(e => {
                Tracer.LogError(e.ToString(), LoggerTags.ServerErrors);
            });
    }


    /// <summary>
    /// Blocks the caller until the request settles, then returns the deserialized AuthData, or null
    /// when the reply parses to null or the request fails.
    /// </summary>
    public AuthData DownloadAuthData(string userId)
    {
        string localMethod = "exec";
        string executeMethodId = "downloadAuthData";
        string reqData = "{\"method\":\"" + localMethod + "\",\"params\":{\"methodId\":\"" + executeMethodId + "\",\"params\":{\"userId\":" + userId + "}}}";

        AuthData result = null;

        bool requestCompleted = false;
        bool requestFailed = false;

        PromiseNetworking.PostDataForGameServer(GetBaseUrl(), reqData)
            .Then(s =>
            {
                Tracer.Log("Downloaded AuthData = " + s, LoggerTags.Cheats);
                // A reply that deserializes to null leaves result null but still sets
                // requestCompleted, so the wait ends and the caller gets null.
                var authData = JsonReader.Deserialize<AuthData>(s);
                if (authData != null)
                {
                    Tracer.Log("Downloaded AuthData Valid!", LoggerTags.Cheats);
                    result = authData;
                }
                else
                {
                    Tracer.Log("Downloaded AuthData INVALID!", LoggerTags.Cheats);
                }
                requestCompleted = true;
            })
            .Catch(e => {
                requestFailed = true;
                Tracer.Log("Download AuthData FAILED!", LoggerTags.Cheats);
                Tracer.LogError(e.ToString(), LoggerTags.ServerErrors);
            });


        // Loops until either callback sets its flag; Volatile.Read makes each pass read the
        // captured flags again rather than reuse an earlier value.
        while(!Volatile.Read(ref requestCompleted) && !Volatile.Read(ref requestFailed))
        {
        }

        return result;
    }

    /// <summary>
    /// This method has no Catch, so a failed request reaches the caller as a rejected promise
    /// instead of only being logged.
    /// </summary>
    public IPromise LoadState(string userId, string state)
    {
        var localMethod = "exec";
        var executeMethodId = "editState";
        string reqData = "{\"method\":\"" + localMethod + "\",\"params\":{\"methodId\":\"" + executeMethodId + "\",\"params\":{\"state\":" + state + ",\"userId\":" + userId + "}}}";
        return PromiseNetworking.PostDataForGameServer(GetBaseUrl(), reqData)
            .Then(s =>
            {
                return Promise.Resolved();
            });
    }

    public string SerializeJson(System.Object value)
    {
        // Pretty printing is on, so the returned text spans several indented lines.
        JsonWriterSettings settings = new JsonWriterSettings();
        settings.PrettyPrint = true;
        StringBuilder sb = new StringBuilder();
        using (var writer = new JsonWriter(sb, settings))
        {
            writer.Write(value);
        }

        return sb.ToString();
    }

    private string GetBaseUrl()
    {
        string host = String.Empty;
        if (Rambo.Configuration.Config.Instance.ResourceLoaderType != Elravan.Rambo.Resources.ResourceLoaderType.Chanka || Rambo.Configuration.Config.Instance.ActiveBaseUrl.Contains("3000"))
        {
            host = Rambo.Configuration.Config.Instance.ActiveBaseUrl.Replace("3000", "3001");
        }
        else
        {
            host = Rambo.Configuration.Config.Instance.ActiveBaseUrl.Replace("http://", "http://admin.");
        }
        return host + "/admin/support/devtools";
    }
}
