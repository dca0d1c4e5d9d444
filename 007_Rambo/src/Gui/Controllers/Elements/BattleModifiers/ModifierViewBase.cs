/*
 * Displays a modifier's main icon, optional additional icon and level. PrepareBindings links three
 * properties to the view model's values, and each setter pushes its value into an Image or Text.
 */
using System.Linq.Expressions;
using Rambo.Gui.Controllers.Elements.BattleModifiers;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements.BattleModifiers
{
	public abstract class ModifierViewBase<T> : GuiView<T> where T : ModifierViewModel
	{
		[SerializeField]
		private Image _mainIcon;

		[SerializeField]
		private Image _additionalIcon;
		
		[SerializeField]
		private Text _levelText;
		
		private string MainIconName
		{
			get { return null; }
			set { _mainIcon.SetLoadableSprite(value); }
		}
		
		private string AdditionalIconName
		{
			get { return null; }
			set { TrySetAdditionalIcon(value); }
		}
		
		private int Level
		{
			get { return 0; }
			set { _levelText.text = value.ToString(); }
		}

		protected override void PrepareBindings()
		{
			base.PrepareBindings();

			Bind(() => MainIconName, vm => vm.MainIconName);
			Bind(() => AdditionalIconName, vm => vm.AdditionalIconName);
			Bind(() => Level, vm => vm.Level);
		}

		/// <summary>
		/// A null or empty name hides the additional icon. Otherwise the icon is reactivated before
		/// its sprite loads, so a view that hid it for one modifier shows it again for the next.
		/// </summary>
		private void TrySetAdditionalIcon(string iconName)
		{
			if (string.IsNullOrEmpty(iconName))
			{
				_additionalIcon.gameObject.SetActive(false);
			}
			else
			{
				_additionalIcon.gameObject.SetActive(true);
				_additionalIcon.SetLoadableSprite(iconName);
			}
		}
	}
}
