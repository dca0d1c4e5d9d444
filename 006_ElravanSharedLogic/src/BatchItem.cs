/*
 * Describes one recorded command as an immutable record whose fields map to JSON names, and writes
 * itself back as a JSON object, with or without the changes description.
 */
using System;
using JsonFx.Json;

namespace Elravan.SharedLogic
{
  public class BatchItem
  {
    [JsonName("id")]
    public readonly Int32 CommandId;

    [JsonName("time")]
    public readonly Int64 CommandTime;

    [JsonName("name")]
    public readonly String CommandName;

    [JsonName("params")]
    public readonly String CommandParams;

    [JsonName("changesDescription")]
    public readonly String ChangesDescription;

    [JsonName("hash")]
    public readonly Int32 Hash;

    /// <summary>
    /// Leaves every field at its default value.
    /// </summary>
    public BatchItem()
    {
    }

    public BatchItem(Int32 commandId, Int64 commandTime, String commandName, String commandParams, Int32 hash, String changesDescription)
    {
      CommandId = commandId;
      CommandTime = commandTime;
      CommandName = commandName;
      CommandParams = commandParams;
      ChangesDescription = changesDescription;
      Hash = hash;
    }

    public String ToJson(bool includeChangeDescription)
    {
      var changesDescriptionField = !includeChangeDescription ? string.Empty : ",\"changesDescription\":" + JsonWriter.Serialize(ChangesDescription);
      // Params is inserted unquoted, so it must already be JSON text; e.g. id 5, time 9, name buy,
      // params {} and hash 7 give {"id":5,"time":9,"name":"buy","params":{},"hash":7}.
      return string.Format("{{\"id\":{0},\"time\":{1},\"name\":{2},\"params\":{3},\"hash\":{4}{5}}}", CommandId, CommandTime, JsonWriter.Serialize(CommandName), CommandParams, Hash, changesDescriptionField);
    }
  }
}
