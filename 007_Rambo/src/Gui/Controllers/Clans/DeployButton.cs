/*
 * Shows one deploy state as a selectable button. Init picks the icon sprite by the state's
 * lowercased name and dims the background for unavailable states. A click sets Selected, which
 * toggles the highlight and raises Select.
 */
using System;
using Rambo.Gui.Data;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Clans
{
	public class DeployButton : MonoBehaviour, ISelectable
	{
		#region Serialized fields
		[SerializeField] private Image _selectionImage;
		[SerializeField] private Image _back;
		[SerializeField] private Image _icon;
		[SerializeField] private SpritesMap _spritesMap;
		#endregion

		private bool _selected;

		#region ISelectable interface
		public event Action<ISelectable> Select;
		#endregion

		#region public interface

		public void Init ( ClanDeployState state )
		{
			_icon.sprite = _spritesMap.GetSprite( state.ToString ().ToLower () );
			_icon.SetNativeSize ();
			_back.color = new Color ( 1f, 1f, 1f, state == ClanDeployState.Unavailable ? 0.5f : 1f );
		}

		public bool Selected
		{
			get
			{
				return _selected;
			}

			set
			{
				bool old  = _selected;
				_selected = value;

				_selectionImage.gameObject.SetActive ( _selected );

				// Select fires only on a change from unselected to selected, so assigning true
				// twice raises it once and deselecting never raises it.
				if( !old && _selected && Select != null )
				{
					Select( this );
				}
			}
		}
		#endregion

		#region inner stuff

		public void OnClicked ()
		{
			Selected = true;
		}

		void OnDestroy ()
		{
			// Drops every subscriber so the destroyed button no longer holds references to them.
			Select = null;
		}

		#endregion
	}
}
