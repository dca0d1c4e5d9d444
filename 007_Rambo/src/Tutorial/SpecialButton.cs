using System;
using System.Collections.Generic;
using Rambo.Utils.GuiEffect;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Rambo.Tutorial
{
    /// <summary>
    /// A button the tutorial can find by its tutorial name, lock, highlight and listen to. It stays
    /// interactable only while nobody holds a lock on it; listeners added before the click run
    /// ahead of the button's own ones.
    /// </summary>
    public class SpecialButton : Button
    {
        [SerializeField] private string _tutorialName;
        [SerializeField] private bool _lockOnBatch = true;
        [SerializeField] private bool _desaturateTextOnLock = true;

        private readonly HashSet<object> _lockOwners = new HashSet<object>();
        private readonly List<Action> _beforeClickListeners = new List<Action>();

        /// <summary>
        /// The name tutorial steps match; the game object's name until one is set.
        /// </summary>
        public string TutorialName
        {
            get { return string.IsNullOrEmpty(_tutorialName) ? name : _tutorialName; }
            set { _tutorialName = value; }
        }

        /// <summary>
        /// Whether the button is locked and greyed while a batch is being sent.
        /// </summary>
        public bool LockOnBatch
        {
            get { return _lockOnBatch; }
            set { _lockOnBatch = value; }
        }

        public bool DesaturateTextOnLock
        {
            get { return _desaturateTextOnLock; }
            set { _desaturateTextOnLock = value; }
        }

        public void SetButtonName(string buttonName)
        {
            TutorialName = buttonName;
            name = buttonName;
        }

        public void Lock(bool locked, object owner)
        {
            if (locked)
                _lockOwners.Add(owner);
            else
                _lockOwners.Remove(owner);

            interactable = _lockOwners.Count == 0;
        }

        public void Desaturate(bool enable, object owner, bool desaturateText = true)
        {
            GuiEffect.DesaturateEnable(enable, gameObject, owner, desaturateText);
        }

        public void AddBeforeClickListner(Action listener)
        {
            _beforeClickListeners.Add(listener);
        }

        public void RemoveBeforeClickListner(Action listener)
        {
            _beforeClickListeners.Remove(listener);
        }

        /// <summary>
        /// A tap on the button: the before-click listeners, then the click itself.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (!IsActive() || !IsInteractable())
                return;

            foreach (var listener in _beforeClickListeners.ToArray())
                listener();

            onClick.Invoke();
        }

        protected override void Awake()
        {
            base.Awake();
            ButtonsController.Instance.RegisterButton(this);
        }

        protected override void OnDestroy()
        {
            ButtonsController.Instance.UnregisterButton(this);
            base.OnDestroy();
        }
    }
}
