/*
 * Holds a chat user's name, user id and map id under JSON names used when blocked users are saved
 * and loaded; CreateFromMessage copies these three fields from a message.
 */
using JsonFx.Json;

namespace Rambo.Chat
{
    public class ChatUser
    {
        [JsonName("name")]
        public string Name { get; set; }

        [JsonName("userId")]
        public string UserId { get; set; }

        [JsonName("mapId")]
        public string MapId { get; set; }

        public static ChatUser CreateFromMessage(ChatMessage message)
        {
            return new ChatUser()
            {
                Name = message.Name,
                UserId = message.UserId,
                MapId = message.MapId
            };
        }
    }
}
