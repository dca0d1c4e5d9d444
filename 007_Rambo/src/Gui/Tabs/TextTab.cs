/*
 * A tab view that shows a localized title, bound to TextTabViewModel.Name, and colors that title
 * by selection state using two serialized colors.
 */
using System.Linq.Expressions;
using Elravan.Locale;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Tabs;
using Rambo.Tutorial;
using Rambo.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Tabs
{
    [Resource("Gui/Competition/TextTab")]
    public class TextTab : Tab<TextTabViewModel>
    {
        [SerializeField]
        Text _tabTitle;
        [SerializeField]
        TextColors _textColors;

        LocalizedString _name;

        /// <summary>
        /// TabsManager handles a click on this tab even while it is already selected, replaying the
        /// switch sound and raising Selected again.
        /// </summary>
        public override bool IsReselectable
        {
            get { return true; }
        }

        public LocalizedString Name
        {
            get { return _name; }
            set
            {
                _name = value;
                // The LocalizedString is assigned directly to the text, which relies on its
                // implicit conversion to string.
                _tabTitle.text = value;
            }
        }

        /// <summary>
        /// Init sets only the shown text; the Name getter keeps its earlier value.
        /// </summary>
        public void Init(LocalizedString title)
        {
            _tabTitle.text = title;
        }

        protected override void VisualizeSelection(bool selected)
        {
            base.VisualizeSelection(selected);
            // The title color follows the same selection state that the base class shows.
            _tabTitle.color = _textColors.GetColor(selected);
        }
        protected override void PrepareBindings()
        {
            base.PrepareBindings();
            Bind(() => Name, vm => vm.Name);
        }

        [System.Serializable]
        class TextColors
        {
            [SerializeField]
            Color _selected;
            [SerializeField]
            Color _deselected;

            public Color GetColor(bool selected)
            {
                return selected ? _selected : _deselected;
            }
        }
    }
}
