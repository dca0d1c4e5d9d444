using System.Collections.Generic;
using System.Linq;
using JsonFx.Json;
using lanvetor.rambo.gameData;
using UnityEngine;

namespace Rambo.SharedLogic
{
    /// <summary>
    /// Remembers which inbox messages of one source the player has opened: their ids are kept in
    /// the player prefs under the manager's key.
    /// </summary>
    public abstract class InboxViewsManager
    {
        protected readonly ISharedLogic _logic;
        private readonly string _prefsKey;
        private HashSet<string> _viewed;

        protected InboxViewsManager(ISharedLogic logic, string prefsKey)
        {
            _logic = logic;
            _prefsKey = prefsKey;
        }

        /// <summary>
        /// The messages of the source as they are now.
        /// </summary>
        protected abstract IEnumerable<InboxMessage> GetSourceMessages();

        public bool IsMessageViewed(InboxMessage message)
        {
            return Viewed.Contains(message.id);
        }

        public void MarkMessageAsViewed(InboxMessage message)
        {
            if (Viewed.Add(message.id))
                Save();
        }

        /// <summary>
        /// Forgets the messages that are no longer in the source.
        /// </summary>
        public void Cleanup()
        {
            var current = new HashSet<string>(GetSourceMessages().Select(message => message.id));
            if (Viewed.RemoveWhere(id => !current.Contains(id)) > 0)
                Save();
        }

        private HashSet<string> Viewed
        {
            get
            {
                if (_viewed == null)
                {
                    var stored = PlayerPrefs.GetString(_prefsKey, string.Empty);
                    _viewed = string.IsNullOrEmpty(stored)
                        ? new HashSet<string>()
                        : new HashSet<string>(JsonReader.Deserialize<string[]>(stored) ?? new string[0]);
                }

                return _viewed;
            }
        }

        private void Save()
        {
            PlayerPrefs.SetString(_prefsKey, JsonWriter.Serialize(_viewed.ToArray()));
            PlayerPrefs.Save();
        }
    }
}
