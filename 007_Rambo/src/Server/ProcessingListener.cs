/*
 * Watches player input to decide when to ping the server and when to reload the app. A
 * TapProvider, either found in the scene or created on a new GameObject, reports GUI taps through
 * GuiClick, and ProcessingAction clears that flag. Every frame, Update compares
 * Environment.TickCount with the time of the last touch or mouse release.
 */
using Elravan.Common;
using Elravan.Network;
using Rambo.Tutorial;
using System;
using UnityEngine;

namespace Rambo.Server
{
    public class ProcessingListener : global::Server.IProcessingListener, IDisposable
    {
        public event Action SendPing;
        public event Action ReloadApp;
        double _lastAction;
        double _pingTimeout;
        bool _guiAction;
        double _serverTimeout;
        TapProvider _tapProvider;


        public ProcessingListener(double pingTimeout, double serverTimeout)
        {
            _tapProvider = UnityEngine.Object.FindObjectOfType<TapProvider>();
            if (_tapProvider == null)
            {
                GameObject go = new GameObject("TapProvider");
                _tapProvider = go.AddComponent<TapProvider>();
            }
            _tapProvider.SetAction(GuiClick);

            // Timeouts arrive in seconds and are stored in milliseconds to match
            // Environment.TickCount, so 30 becomes 30000.
            _pingTimeout = pingTimeout * 1000;
            _serverTimeout = serverTimeout * 1000;

            _lastAction = Environment.TickCount;

            UpdateProvider.Instance.SubscribeUpdate(Update);
        }

        public void Dispose()
        {
            if(_tapProvider != null)
            {
                _tapProvider.ClearAction();
            }

            UpdateProvider.Instance.UnSubscribeUpdate(Update);

            SendPing = null;
            ReloadApp = null;
        }

        void Update()
        {
            // SendPing fires at most once per GuiClick, and only if ProcessingAction has not
            // cleared the flag before the ping timeout passes since the last input.
            if (_guiAction && _lastAction + _pingTimeout <= Environment.TickCount)
            {
                _guiAction = false;
                if(SendPing != null)
                {
                    SendPing();
                }
            }

            // Nothing here resets _lastAction after ReloadApp is raised, so it is raised on every
            // frame until new input arrives.
            if(_lastAction + _serverTimeout <= Environment.TickCount)
            {
                if (ReloadApp != null)
                {
                    ReloadApp();
                }
            }

            if (Input.touchCount > 0 || Input.GetMouseButtonUp(0))
            {
                _lastAction = Environment.TickCount;
            }
        }

        public void ProcessingAction(Elravan.Network.UrlType type)
        {
            _guiAction = false;
        }

        public void GuiClick()
        {
            _guiAction = true;
        }
    }
}
