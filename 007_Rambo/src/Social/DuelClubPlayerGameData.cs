/*
 * Wraps a player's game data for a duel club entry, pairing it with a score and a duel club map
 * record fixed at construction. Name, level, picture, user id and own map id read through to the
 * wrapped player data on every access, while MapId and Modifiers come from the map record.
 */
using System.Linq;
using Elravan.Common;
using Elravan.Rambo.Resources;
using Rambo.SharedLogic;
using lanvetor;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;

namespace Rambo.Social {
    public class DuelClubPlayerGameData {
        private PlayerGameData PlayerData {
            get;
            set;
        }
        
        public string Name {
            get { return PlayerData.Name; }
        }
        
        public int Level {
            get { return PlayerData.Level; }
        }

        public string PictureUrl {
            get { return PlayerData.PictureUrl; }
        }
    
        public int Score {
            get; private set;
        }
    
        public string UserId {
            get { return PlayerData.UserId; }
        }

        public string[] Modifiers {
            get;
            private set;
        }

        public string MapId {
            get { return MapData.mapId; }
        }
        
        public DuelClubMapData MapData {
            get;
            private set;
        }

        /// <summary>
        /// Unlike MapId, which comes from the duel club map record, this is the map id stored on
        /// the player's own data.
        /// </summary>
        public string SelfMapId {
            get {
                return PlayerData.MapId;
            }
        }

        public DuelClubPlayerGameData(PlayerGameData data, int score, DuelClubMapData mapData) {
            PlayerData = data;
            Score = score;
            MapData = mapData;
            // Copies the map's passed modifier values into a new array once, so entries added to
            // that dictionary later do not appear here; a null mapData throws at this point.
            Modifiers = mapData.passedModifiers.Values.ToArray();
        }
    }
}
