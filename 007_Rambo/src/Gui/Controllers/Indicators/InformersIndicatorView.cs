/*
 * A clickable indicator that shows an informers count label, colors it locked or opened, and opens
 * the informers dialog when pressed. PrepareBindings ties the two properties to the view model's
 * BaseLocked and InformersText, so the view only forwards values into the label.
 */
using UnityEngine;
using UnityEngine.UI;
using Rambo;
using Rambo.Services.ModelServices;

namespace Rambo.Gui.Controllers.Indicators
{
    [Resource("Gui/Indicators/InformersIndicatorView")]
    public class InformersIndicatorView : BaseIndicatorView<InformersIndicatorViewModel>
    {
        [SerializeField]
        Text _informersCountLabel;
        
        [SerializeField]
        Color _baseOpenedColor;
        [SerializeField]
        Color _baseLockedColor;

		public bool BaseLocked
		{
			// The lock state is not stored separately; it is read back by comparing the label's
			// current color with the locked color.
			get { return _informersCountLabel.color == _baseLockedColor; }
			set 
			{ 
				_informersCountLabel.color = value ? _baseLockedColor : _baseOpenedColor;
			}
		}

		public string InformersText
		{
			get { return _informersCountLabel.text; }
			set 
			{ 
				_informersCountLabel.text = value;
			}
		}

		protected override void ButtonClicked()
		{
            GuiManager.ShowDialog<InformersView>(true, false);
		}

        protected override void PrepareBindings()
        {
			base.PrepareBindings();
			// Each binding pairs a view property with the view model property of the same name, so
			// a change notification from the view model runs the setter above.
			Bind(() => this.BaseLocked, v => v.BaseLocked);
			Bind(() => this.InformersText, v => v.InformersText);
		}
    }
}
