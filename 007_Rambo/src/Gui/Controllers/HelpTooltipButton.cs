/*
 * Tooltip content showing an optional title and separator above a column of buttons built from the
 * given entries; clicking a button runs its entry's action.
 */
using System.Collections.Generic;
using Rambo.Gui.Data;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    public class HelpTooltipButton : HelpTooltipContentBase
    {
        [SerializeField]
        Text _title;

        [SerializeField]
        GameObject _separator;

        [SerializeField]
        GameObject _buttonPrefab;

        List<GameObject> _buttons = new List<GameObject>();

        public void Init(string title, List<ButtonCallbackEntry> datas, bool withSeparator = false)
        {
            _title.text = title;
            _title.gameObject.SetActive(true);
            _separator.SetActive(withSeparator);
            Init(datas);
        }

        /// <summary>
        /// Destroys the buttons from a previous call before building new ones, so repeated calls
        /// replace them rather than add to them. An empty list leaves no buttons.
        /// </summary>
        public void Init(List<ButtonCallbackEntry> datas)
        {
            foreach (var button in _buttons)
            {
                Destroy(button);
            }
            
            _buttons.Clear();
            
            foreach (var data in datas)
            {
                GameObject newButton = _buttonPrefab.InstantiateInParent(transform);
                _buttons.Add(newButton);
                
                // The first Button and Text found under the new instance get the action and the
                // caption.
                Button buttonComponent = newButton.GetComponentInChildren<Button>();
                Text text = newButton.GetComponentInChildren<Text>();
                buttonComponent.onClick.AddListener(data.Action);
                text.text = data.Text;
            }
        }
    }
}
