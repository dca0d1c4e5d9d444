/*
 * Turns a Haxe-serialized replay string into a provider of definitions, initial state, replay
 * actions and duration. Deserialize reads a protocol number first and compares it with the battle
 * State's version. Only an exact match goes on to read a data object, whose batch is re-encoded as
 * JSON and parsed into action entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using haxe.root;
using Elravan.Log;
using evtedor.battle;
using JsonFx.Json;

namespace Rambo.Battle.Initialization
{
    public class HaxeSerializedLocalReplay : IReplayDataProvider, IBattleDataProvider
    {
        public HaxeSerializedLocalReplay()
        {
        }

        public int? Version { get; private set; }

        public Defs Defs
        {
            get;
            private set;
        }
        public InitState InitState
        {
            get;
            private set;
        }

        public List<ActionEntry> ReplayActions
        {
            get;
            private set;
        }

        public int BattleDuration
        {
            get; 
            private set;
        }

        /// <summary>
        /// OldReplay also covers any string that fails to unserialize, not only replays from an
        /// older protocol.
        /// </summary>
        public enum DeserializeResult
        {
            Success,
            OldReplay,
            NewReplay
        }
        
        /// <summary>
        /// On every non-Success result the out provider is null, so callers must branch on the
        /// returned value before using it.
        /// </summary>
        public static DeserializeResult Deserialize(string replayData, out IReplayDataProvider dataProvider)
        {
            var unserializer = new haxe.Unserializer(replayData);
            int protocol;

            try
            {
                var deserializedProtocol = unserializer.unserialize();
                // A first value that is not an int is treated like a decode failure and reported
                // as OldReplay.
                if (!(deserializedProtocol is int))
                {
                    throw new Exception("old replay format");
                }
                protocol = (int)deserializedProtocol;
            }
            catch (Exception e)
            {
                Tracer.LogWarning("Exception while deserializing replay: " + e, TagType.Battle);
                dataProvider = null;
                return DeserializeResult.OldReplay;
            }

            // With VERSION 5, protocol 4 yields OldReplay, 6 yields NewReplay and only 5
            // continues.
            if (protocol < evtedor.battle.State.VERSION)
            {
                dataProvider = null;
                return DeserializeResult.OldReplay;
            }

            if (protocol > evtedor.battle.State.VERSION)
            {
                dataProvider = null;
                return DeserializeResult.NewReplay;
            }

            haxe.lang.DynamicObject data;
            try
            {
                data = (haxe.lang.DynamicObject)unserializer.unserialize();
            }
            catch (Exception e)
            {
                Tracer.LogWarning("Exception while deserializing replay: " + e, TagType.Battle);
                dataProvider = null;
                return DeserializeResult.OldReplay;
            }
            
            var replayDataProvider = new HaxeSerializedLocalReplay
            {
                Version = protocol,
                Defs = (Defs) Reflect.field(data, "defs"),
                InitState = (InitState)Reflect.field(data, "state"),
            };

            // The batch is turned back into JSON text so JsonFx can map it onto ActionEntry
            // objects.
            var replayActions = haxe.Json.stringify(Reflect.field(data, "batch"));

            // A replay without a duration field gets a BattleDuration of 0.
            replayDataProvider.BattleDuration = Reflect.hasField(data, "duration") ?
                (int)Reflect.field(data, "duration") : 0;
            replayDataProvider.ReplayActions = JsonReader.Deserialize<ActionEntry[]>(replayActions).ToList();
            
            dataProvider = replayDataProvider;
            return DeserializeResult.Success;
        }
    }
}
