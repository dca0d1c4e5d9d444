/*
 * A tooltip that shows an optional title and one button per entry, both bound from
 * ChoiceTooltipContentViewModel. Each entry's button gets its text, click action and an optional
 * background sprite from the sprite map.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using Rambo.Gui.Controllers;
using Rambo.Gui.Data;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Tooltips
{
    [Resource("Gui/Tooltips/ChoiceTooltipContent")]
    public class ChoiceTooltipContent : TooltipContentBase<ChoiceTooltipContentViewModel>
    {
        [SerializeField]
        Text _title;
        [SerializeField]
        GameObject _separator;
        [SerializeField]
        GameObject _buttonPrefab;
        [SerializeField]
        SpritesMap _spritesMap;

        IEnumerable<ButtonCallbackEntry> _buttonsEntries;

        string Title
        {
            get { return _title.text; }
            set
            {
                // A null or empty title hides both the title and the separator, and leaves the old
                // text in place.
                var titleTextIsAvaliable = !string.IsNullOrEmpty(value);
                _separator.SetActive(titleTextIsAvaliable);
                _title.gameObject.SetActive(titleTextIsAvaliable);
                if (titleTextIsAvaliable)
                    _title.text = value;
            }
        }

        IEnumerable<ButtonCallbackEntry> ButtonsEntries
        {
            get { return _buttonsEntries; }
            set
            {
                _buttonsEntries = value;
                // Each assignment adds new buttons under this transform, and earlier buttons are
                // not removed; a null value throws when iterated.
                foreach (var buttonInfo in value)
                {
                    var buttonGO = GameObjectExtensions.InstantiateInParent(_buttonPrefab, transform, false);
                    var button   = buttonGO.GetComponentInChildren<Button>();
                    var text     = buttonGO.GetComponentInChildren<Text>();
                    // The entry's action runs on each click of its button.
                    button.onClick.AddListener(buttonInfo.Action);
                    text.text = buttonInfo.Text;

                    //If item IsEmpty no color is specified
                    if (!string.IsNullOrEmpty(buttonInfo.BackImage))
                        button.image.sprite = _spritesMap.GetSprite(buttonInfo.BackImage);
                }
            }
        }

        protected override void PrepareBindings()
        {
            base.PrepareBindings();
            Bind(() => Title, vm => vm.Title);
            Bind(() => ButtonsEntries, vm => vm.ButtonsEntries);
        }
    }
}
