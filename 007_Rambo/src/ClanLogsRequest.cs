using System.Collections.Generic;
using Elravan.Common;
using Elravan.Log;
using Elravan.Network;
using Elravan.Server;
using Rambo.Gui.Controllers;
using Rambo.Utils;

/// <summary>
/// Clan Logs Request
/// </summary>
/// <seealso cref="Elravan.Server.HttpRequest" />
public class ClanLogsRequest<T> : HttpRequest
    where T : lanvetor.rambo.clanData.ClanLogBase
{
    /// <summary>
    /// The loader
    /// </summary>
    private JsonLoader<List<T>> _loader;

    /// <summary>
    /// The map between type and value
    /// </summary>
    private Dictionary<System.Type, ClanLogType> typeMap = new Dictionary<System.Type, ClanLogType>
    {
        {typeof(lanvetor.rambo.clanData.DonateLog), ClanLogType.Donate},
        {typeof(lanvetor.rambo.clanData.DamageLog), ClanLogType.Damage},
        {typeof(lanvetor.rambo.clanData.SpeedupLog), ClanLogType.Speedup}
    };

    /// <summary>
    /// The logs
    /// </summary>
    private List<T> _logs;
    /// <summary>
    /// Gets the clan logs.
    /// </summary>
    /// <value>
    /// The clan logs.
    /// </value>
    public List<T> ClanLogs
    {
        get
        {
            if (_logs == null)
            {
                // The response is parsed on first access and cached. Later reads return the same
                // list, so a caller's in-place sort changes what every reader sees.
                var array = (haxe.root.Array)haxe.Json.parse(_request.RawData);
                _logs = Test.StateTools.HaxeHelper.ToList<T>(array);
            }

            return _logs;
        }
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ClanLogsRequest{T}"/> class.
    /// </summary>
    public ClanLogsRequest()
        :base(UrlType.ClanLogs, "Clan logs request")
    {
    }

    /// <summary>
    /// Generates the request fields.
    /// </summary>
    /// <returns></returns>
    protected override List<IHttpField> GenerateRequestFields()
    {
        // if user is about to log out the session id may be wrong
        var sessionId = UncaughtExceptionManager.CurrentSessionInfo.SessionId;

        List<IHttpField> requestFields = new List<IHttpField>();

        requestFields.Add(new HttpVariable("sessionId", sessionId));

        // Log types missing from the map are sent without a type field.
        if(typeMap.ContainsKey(typeof(T)))
        {
            // The server receives the enum's integer value.
            int type = (int)typeMap[typeof(T)];
            Tracer.Log("Type: " + type, TagType.CLANS);
            requestFields.Add(new HttpJson("type", type));
        }

        return requestFields;
    }

}
