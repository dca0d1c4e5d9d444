/*
 * Ties a ChatRoom's connection to the Unity lifecycle: connect on Start, pump its Update every
 * frame, disconnect on pause or quit and reconnect on resume. Init must run before Start.
 */
using UnityEngine;

namespace Rambo.Chat
{
    public class ChatConnecter : MonoBehaviour
    {
        private ChatRoom _chat;


        public void Init(ChatRoom chat)
        {
            _chat = chat;
        }

        void Start()
        {
            _chat.Connect();
        }

        void Update()
        {
            _chat.Update();
        }

        void OnApplicationPause(bool pausedState)
        {
            if (pausedState)
                _chat.Disconnect();
            else
                _chat.Connect();
        }

        void OnApplicationQuit()
        {
            _chat.Disconnect();
        }
    }
}
