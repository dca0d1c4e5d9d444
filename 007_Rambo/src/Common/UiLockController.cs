/*
 * Keeps a global UI lock as a list of owner tokens, and the UI counts as locked while any token is
 * held. Lock adds or removes a token. Only when the locked state flips does Visualize lock or
 * unlock all buttons, show or hide the connection indicator and, on locking, start a global shader
 * desaturation. AnimateDesaturation then raises it from 0 to 1 over two seconds on each update.
 * Visualize does nothing before Init, and Init replays the current state. Uninit drops all tokens,
 * stops the animation, unloads the material and resets the buttons.
 */
using System.Collections.Generic;
using Elravan.Common;
using Elravan.Log;
using Rambo.Services.ViewServices;
using Rambo.Tutorial;
using UnityEngine;

namespace Rambo.Common
{
    public static class UiLockController
    {
        private static ButtonsController _buttonsController;
        private static IGuiManager _guiManager;
        /// <summary>
        /// Each owner appears at most once, so one unlock releases an owner no matter how often it
        /// locked.
        /// </summary>
        private static readonly List<object> _locks = new List<object>();
        private static float? _animStartTime = null;

        /// <summary>
        /// Length in seconds of the fade from 0 to 1.
        /// </summary>
        private static readonly float animDuration = 2f;

        public static bool Locked { get { return _locks.Count > 0; } }

        public static Material LockedMaterial { get; private set; }

        private static bool _initialized = false;
        
        public static void Init(ButtonsController buttonsController, IGuiManager guiManager)
        {
            Tracer.Log(string.Format("UiLockController.Init({0})", Locked),TagType.UiControl);
            _buttonsController = buttonsController;
            _guiManager = guiManager;
            _initialized = true;
            // Applies any locks taken before Init.
            Visualize();
        }

        public static void Uninit()
        {
            _initialized = false;
            _buttonsController = null;
            _guiManager = null;
            // Tokens are discarded, so locks held at Uninit do not survive into the next Init.
            _locks.Clear();

            UpdateProvider.Instance.UnSubscribeUpdate(AnimateDesaturation);

            if (LockedMaterial != null)
            {
                UnityEngine.Resources.UnloadAsset(LockedMaterial);
            }
            LockedMaterial = null;

            ButtonsController.Instance.Reset();
        }

        public static void Lock(object ownerToken, bool locked = true)
        {
            Tracer.Log(string.Format("UiLockController.Lock({0}, {1})", ownerToken.GetType().Name, locked),TagType.UiControl);
            bool wasLocked = Locked;
            if (locked && !_locks.Contains(ownerToken))
            {
                _locks.Add(ownerToken);
            }
            else if (!locked && _locks.Contains(ownerToken))
            {
                _locks.Remove(ownerToken);
            }

            // Visuals change only on a transition. For example, a second owner locking while the
            // UI is already locked, or one of two owners unlocking, does nothing visible.
            if (wasLocked == Locked)
                return;

            Visualize();
        }

        static void Visualize()
        {
            if (!_initialized) return;

            Tracer.Log(string.Format("UiLockController.Visualize({0})", Locked),TagType.UiControl);

            if (Locked)
            {
                if (LockedMaterial == null)
                {
                    // Loaded on first lock and cached until Uninit unloads it.
                    LockedMaterial = UnityEngine.Resources.Load<Material>("Materials/DesaturateGlobal");
                }
                    
                // Each switch to locked restarts the fade from 0.
                _animStartTime = Time.time;
                Shader.SetGlobalFloat("_DesaturateGlobal", 0);
                UpdateProvider.Instance.SubscribeUpdate(AnimateDesaturation, false);
            }
            else
            {
                // Unlocking stops the fade, but the global shader value is not reset here.
                UpdateProvider.Instance.UnSubscribeUpdate(AnimateDesaturation);
            }

            _buttonsController.LockAllButtons(Locked);
            _guiManager.ShowConnection(Locked);
        }

        private static void AnimateDesaturation()
        {
            if (!_animStartTime.HasValue)
                return;

            // For example, 0.5 seconds after the start the value written is 0.5 / 2 = 0.25.
            float passed = Time.time - _animStartTime.Value;
            if (passed >= animDuration)
            {
                Shader.SetGlobalFloat("_DesaturateGlobal", 1);
                // Clearing the start time makes later updates return early until the next lock
                // restarts the fade.
                _animStartTime = null;
                return;
            }

            Shader.SetGlobalFloat("_DesaturateGlobal", passed / animDuration);
        }
    }
}
