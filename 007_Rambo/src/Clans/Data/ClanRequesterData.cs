/*
 * Pairs a player with the message they sent with their clan request. ToString gives a
 * tab-indented, multi-line dump.
 */
using Rambo.Social;

namespace Rambo.Clans.Data
{
    public class ClanRequesterData
    {
        public PlayerGameData PlayerData { get; private set; }
        public string Message { get; private set; }

        public ClanRequesterData(PlayerGameData playerData, string message)
        {
            PlayerData = playerData;
            Message = message;
        }

        public override string ToString()
        {
            return $"\t{PlayerData.Name}\n\t{PlayerData.PictureUrl}\n\tExp:{PlayerData.Experience}\n\tRating: {PlayerData.Rating}\n\tMessage: {Message}";
        }
    }
}
