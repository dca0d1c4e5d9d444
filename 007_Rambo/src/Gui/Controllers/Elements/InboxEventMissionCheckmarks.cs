using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    /// <summary>
    /// The stages of an event mission in an inbox message: one checkmark per stage, ticked for the
    /// stages done, and a line of text (the mission complete, or why it is closed). A completed
    /// count below zero means the mission is closed: no mark is ticked and the marks are greyed.
    /// </summary>
    public class InboxEventMissionCheckmarks : MonoBehaviour
    {
        [SerializeField] private Toggle _checkmarkPrefab;
        [SerializeField] private RectTransform _checkmarksContainer;
        [SerializeField] private Text _text;

        private readonly List<Toggle> _checkmarks = new List<Toggle>();

        public void Init(int totalCount, int completedCount, string text = null)
        {
            while (_checkmarks.Count > totalCount)
            {
                var last = _checkmarks[_checkmarks.Count - 1];
                _checkmarks.RemoveAt(_checkmarks.Count - 1);
                if (last != null)
                    Destroy(last.gameObject);
            }

            while (_checkmarks.Count < totalCount)
            {
                _checkmarks.Add(_checkmarkPrefab.gameObject.InstantiateInParent<Toggle>(_checkmarksContainer, false));
            }

            var closed = completedCount < 0;
            for (var i = 0; i < _checkmarks.Count; i++)
            {
                _checkmarks[i].isOn = !closed && i < completedCount;
                _checkmarks[i].interactable = !closed;
            }

            var hasText = !string.IsNullOrEmpty(text);
            _text.gameObject.SetActive(hasText);
            _text.text = hasText ? text : null;
        }
    }
}
