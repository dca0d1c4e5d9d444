/*
 * Represents a chat protocol message whose typed properties read and write entries in one Params
 * dictionary, serialized under "params". The constructor that takes a type assigns a sequential
 * uid from a static counter and creates an empty Params. The parameterless constructor sets uid to
 * -1 and does not create Params, so the typed setters work only after Params has been filled, for
 * example by the JSON reader.
 */
using System.Collections.Generic;
using JsonFx.Json;

namespace Rambo.Chat {
    public class ServerMessage {
        private const string _channelNameKey = "channelName";
        private const string _channelIdKey = "channelId";
        private const string _sessionIdKey = "sessionId";
        private const string _userIdKey = "userId";
        private const string _messageKey = "message";
        /// <summary>
        /// The error text uses the same "message" key as chat message payloads, so setting one
        /// replaces the other.
        /// </summary>
        private const string _errorMessageKey = "message";
        private const string _errorCodeKey = "code";

        /// <summary>
        /// Shared by all instances and incremented on each typed construction, so messages get uids
        /// 0, 1, 2 and so on in construction order.
        /// </summary>
        private static int _packegeId;

        public ServerMessage() {
            Id = -1;    
        }

        public ServerMessage( ServerMessageType type) {
            Type = type;
            Id = _packegeId;
            _packegeId++;
            Params = new Dictionary<string, object>();
        }

        [JsonName("uid")]
        public int Id { get; private set; }

        [JsonName("type")]
        public ServerMessageType Type { get; private set; }

        [JsonName("bans")]
        public BanData[] Bans { get; private set; }

        [JsonName("params")]
        public Dictionary<string, object> Params { get; private set; }

        [JsonIgnore]
        public ChatChannel ChannelName {
            // Parsing ignores case, so both the fully lower-cased value written by the setter and
            // the first-letter-lowered value from Init parse back. The dictionary indexer throws
            // if the key is absent.
            get { return (ChatChannel) System.Enum.Parse(typeof (ChatChannel), Params[_channelNameKey].ToString(), true); }
            set{ SetParam(_channelNameKey, value.ToString().ToLower());}
        }

        [JsonIgnore]
        public string ChannelId {
            set { SetParam(_channelIdKey, value); }
        }

        [JsonIgnore]
        public string SessionId {
            set { SetParam(_sessionIdKey, value); }
        }

        [JsonIgnore]
        public string UserId {
            set { SetParam(_userIdKey, value); }
        }

        [JsonIgnore]
        public ChatMessage Message {
            get {
                // Round-trips the stored value through JSON, so either a raw dictionary produced
                // by deserialization or a ChatMessage set directly comes back as a ChatMessage.
                return JsonReader.Deserialize<ChatMessage>(JsonWriter.Serialize(Params[_messageKey]));
            }
            set { SetParam( _messageKey, value);}
        }

        [JsonIgnore]
        public string ErrorMessage {
            get {
                if(Params.ContainsKey(_errorMessageKey)) {
                    // The as cast returns null for a stored value that is not a string.
                    return Params[_errorMessageKey] as string;
                }
                return null;
            }
            set { SetParam( _errorMessageKey, value);}
        }

        [JsonIgnore]
        public string ErrorCode {
            get {
                if(Params.ContainsKey(_errorCodeKey)) {
                    return Params[_errorCodeKey] as string;
                }
                return null;
            }
            set { SetParam( _errorCodeKey, value);}
        }

        public void Init(ChatChannel channel, string id) {
            SetParam(_channelNameKey, GetChannelName(channel));
            SetParam(_channelIdKey, id);
        }

        private static string GetChannelName(ChatChannel channel) {
            var channelName = channel.ToString();
            // Lowers only the first character, so a name like "GlobalRoom" becomes "globalRoom",
            // while the ChannelName setter lowers the whole name to "globalroom".
            return char.ToLower(channelName[0]) + channelName.Substring(1);
        }

        /// <summary>
        /// Adds the key if missing or replaces its value, so repeated sets of one key keep the last
        /// value.
        /// </summary>
        private void SetParam(string key, object value) {
            if(!Params.ContainsKey(key)) {
                Params.Add(key, value);    
            } else {
                Params[key] = value;
            }
        }
    }
}
