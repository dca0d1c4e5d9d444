using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.NpcChain
{
    /// <summary>
    /// The progress line under a row of rewards, one reward per milestone: each reward's width of
    /// the line fills from the milestone before it (0 for the first) to its own, with the
    /// milestone's value marked at its end. The value is counted in whole steps (points below a
    /// step do not move the line).
    /// </summary>
    public class RewardsInfoProgress : MonoBehaviour
    {
        [SerializeField] private RectTransform _background;
        [SerializeField] private RectTransform _fill;
        [SerializeField] private RectTransform _marksContainer;
        [SerializeField] private Text _markPrefab;

        private readonly List<int> _levels = new List<int>();
        private readonly List<Text> _marks = new List<Text>();
        private float _itemWidth;
        private int _step = 1;

        public void Init(int count, IList<int> levels, float itemWidth, int step)
        {
            Clear();

            _itemWidth = itemWidth;
            _step = Mathf.Max(1, step);
            for (var i = 0; i < count && i < levels.Count; i++)
            {
                _levels.Add(levels[i]);
            }

            SetWidth(_background, _levels.Count * _itemWidth);

            if (_markPrefab != null && _marksContainer != null)
            {
                for (var i = 0; i < _levels.Count; i++)
                {
                    var mark = _markPrefab.gameObject.InstantiateInParent<Text>(_marksContainer, false);
                    mark.text = _levels[i].ToString();
                    var rect = mark.RectTransform();
                    rect.anchoredPosition = new Vector2((i + 1) * _itemWidth, rect.anchoredPosition.y);
                    _marks.Add(mark);
                }
            }

            SetValue(0);
        }

        public void SetValue(int value)
        {
            var counted = value / _step * _step;
            var width = 0f;
            var previous = 0;
            foreach (var level in _levels)
            {
                if (level <= previous)
                {
                    width += counted >= level ? _itemWidth : 0f;
                }
                else
                {
                    width += Mathf.Clamp01((counted - previous) / (float)(level - previous)) * _itemWidth;
                }

                previous = level;
            }

            SetWidth(_fill, width);
        }

        public void Clear()
        {
            foreach (var mark in _marks)
            {
                if (mark != null)
                    Destroy(mark.gameObject);
            }

            _marks.Clear();
            _levels.Clear();
            SetWidth(_fill, 0f);
        }

        private static void SetWidth(RectTransform rect, float width)
        {
            if (rect == null)
                return;

            rect.sizeDelta = new Vector2(width, rect.sizeDelta.y);
        }
    }
}
