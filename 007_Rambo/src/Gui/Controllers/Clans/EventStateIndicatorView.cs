/*
 * Base view for event state indicators that binds the view model's IconName and ShowShine. A null
 * or empty icon name hides the whole object; any other name loads that sprite. The shine image is
 * toggled separately.
 */
using Elravan.Gui;
using System;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Clans
{
	public abstract class EventStateIndicatorView < T > : GuiView< T >
		where T : EventStateIndicatorViewModel
	{
		#region serialized fields
		[SerializeField] private SpritesMap _sprites;
		[SerializeField] private Image _iconImage;
		[SerializeField] private Image _shine;
		#endregion

		#region bindings
		[UsedImplicitly]
		private string IconName
		{
			get
			{
				throw new NotSupportedException();
			}

			set
			{
				gameObject.SetActive( !string.IsNullOrEmpty( value ) );

				// Returns before the sprite lookup when the name is empty, so GetSprite never
				// receives null or "".
				if( !gameObject.activeSelf )
					return;

				_iconImage.sprite = _sprites.GetSprite( value );
			}
		}

		[UsedImplicitly]
		private bool ShowShine
		{
			get
			{
				throw new NotSupportedException();
			}

			set
			{
				_shine.enabled = value;
			}
		}
		#endregion

		#region construction and destruction
		protected override void PrepareBindings ()
		{
			base.PrepareBindings();

			Bind( () => IconName, vm => vm.IconName );
			Bind( () => ShowShine, vm => vm.ShowShine );
		}
		#endregion
	}
}
