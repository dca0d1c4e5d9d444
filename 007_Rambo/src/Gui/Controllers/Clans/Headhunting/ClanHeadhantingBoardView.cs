/*
 * Board for clan headhunting whose bindings push label visibility and text, the buyable attempts
 * count and icon, and the enemy list from ClanHeadhantingBoardViewModel. Each new Enemies value
 * closes the item views shown before and creates one per view model inside the scroller content.
 * Update moves the content toward _targetScrollPosition in fixed steps. The icon load callback
 * switches between the image and a spinner. Show and Hide toggle the game object, and disposing
 * hides it.
 */
using System;
using JetBrains.Annotations;
using System.Collections.Generic;
using Rambo.Gui.Data;
using Elravan.Common;
using Elravan.Gui;
using Elravan.Locale;
using Elravan.Utils;
using Rambo.Gui.Controllers.Clans.Headhunting;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Clans.Headhunting
{
	public class ClanHeadhantingBoardView : GuiView< ClanHeadhantingBoardViewModel >
	{
		#region serialized fields
		[SerializeField] private ScrollRect    _scroller;
		[SerializeField] private Text          _noResultText;
		[SerializeField] private GameObject    _completedMileText;
		[SerializeField] private Text          _attempts;
		[SerializeField] private Text          _noBasesMessage;
		[SerializeField] private GameObject    _buyableAttempts;
		[SerializeField] private Text          _buyableAttemptsCount;
		[SerializeField] private Image         _buyableAttemptsImage;
		[SerializeField] private GameObject    _buyableAttemptsSpinner;
		#endregion

		#region private fields
		/// <summary>
		/// Distance the content moves per frame toward the target; a gap smaller than this snaps
		/// straight to the target.
		/// </summary>
		private const int _forceScrollStep                         = 15;

		/// <summary>
		/// Null while no forced scroll is pending; Update sets it back to null once the target is
		/// reached.
		/// </summary>
		private float?    _targetScrollPosition                    = null;
		/// <summary>
		/// Item views created for the current Enemies value, kept so the next value can close them.
		/// </summary>
		private readonly List< ClanHhNpcItemView > _enemies = new List<ClanHhNpcItemView>();

		#endregion

		public void Show()
		{
			gameObject.SetActive( true );
		}

		public void Hide()
		{
			gameObject.SetActive( false );
		}

		#region MVVM Bindings
		[UsedImplicitly]
		private bool MileIsCompleted
		{
			get
			{
				throw new NotSupportedException();
			}

			set
			{
				_completedMileText.SetActive( value );
			}
		}

		[UsedImplicitly]
		private bool NoParticipateEventLabelVisible
		{
			get
			{
				throw new NotSupportedException();
			}

			set
			{
				_noResultText.gameObject.SetActive( value );
			}
		}

		[UsedImplicitly]
		private bool AttemptsEventLabelVisible
		{
			get
			{
				throw new NotSupportedException();
			}

			set
			{
				_attempts.gameObject.SetActive( value );
			}
		}

		[UsedImplicitly]
		private bool BuyableAttemptsLabelVisible
		{
			get
			{
				throw new NotSupportedException();
			}

			set
			{
				_buyableAttempts.gameObject.SetActive( value );
			}
		}

		[UsedImplicitly]
		private string BuyableAttemptsIcon
		{
			get
			{
				throw new NotSupportedException();
			}

			set
			{
				// The continuation receives the loaded sprite, which may be null, and decides
				// whether the image or the spinner is shown.
				var icon = _buyableAttemptsImage.SetLoadableSprite(value);
				icon.Then(s => OnBuyableAttemptsIconLoaded(s));
			}
		}

		[UsedImplicitly]
		private int BuyableAttemptsCountText
		{
			get
			{
				throw new NotSupportedException();
			}

			set
			{
				// The count is formatted through SplitNumber rather than a plain ToString.
				_buyableAttemptsCount.text = Rambo.Utils.Formatter.SplitNumber( value );
			}
		}

		[UsedImplicitly]
		private string NoParticipateEventLabelText
		{
			get
			{
				throw new NotSupportedException();
			}

			set
			{
				_noResultText.text = value;
			}
		}

		[UsedImplicitly]
		private string AttemptsText
		{
			get
			{
				throw new NotSupportedException();
			}

			set
			{
				_attempts.text = value;
			}
		}

		[UsedImplicitly]
		private bool NoBasesLabelVisible
		{
			get
			{
				throw new NotSupportedException();
			}

			set
			{
				_noBasesMessage.gameObject.SetActive( value );
			}
		}

		[UsedImplicitly]
		private string NoBasesText
		{
			get
			{
				throw new NotSupportedException();
			}

			set
			{
				_noBasesMessage.text = value;
			}
		}		

		#endregion

		#region unity methods
		private void Update()
		{
			if( _targetScrollPosition != null )
			{
				RectTransform content = (RectTransform) _scroller.content.transform;

				// Example: content at y 100 with target 130 steps to 115, then to 130 because a
				// gap of 15 is not below the step, then snaps and clears the target.
				if( Mathf.Abs( content.anchoredPosition.y - _targetScrollPosition.Value ) < _forceScrollStep )
				{
					content.anchoredPosition     = new Vector2( content.anchoredPosition.x, _targetScrollPosition.Value );
					_targetScrollPosition        = null;
					// On arrival the scroll rect's movement type is set to Elastic.
					_scroller.movementType       = ScrollRect.MovementType.Elastic;
				}
				else
				{
					content.anchoredPosition     = new Vector2( content.anchoredPosition.x, content.anchoredPosition.y + _forceScrollStep );
				}
			}
		}
		#endregion

		#region construction and destruction
		protected override void OnDispose()
		{
			Hide();

			base.OnDispose();
		}

		protected override void PrepareBindings ()
		{
			Bind( () => MileIsCompleted, vm => vm.MileIsCompleted );
			Bind( () => NoBasesLabelVisible, vm => vm.NoBasesLabelVisible );
			Bind( () => AttemptsText, vm => vm.AttemptsText );
			Bind( () => NoBasesText, vm => vm.NoBasesText );
			Bind( () => NoParticipateEventLabelVisible, vm => vm.NoParticipateEventLabelVisible );
			// This label follows vm.EnoughAttmpts, not a view model property of matching name.
			Bind( () => AttemptsEventLabelVisible, vm => vm.EnoughAttmpts );
			Bind( () => Enemies, vm => vm.Enemies );
			Bind( () => NoParticipateEventLabelText, vm => vm.NoParticipateEventLabelText );
			Bind( () => BuyableAttemptsLabelVisible, vm => vm.BuyableAttemptsLabelVisible );
			Bind( () => BuyableAttemptsCountText, vm => vm.BuyableAttemptsCountText );
			Bind( () => BuyableAttemptsIcon, vm => vm.BuyableAttempsIcon );
		}
		#endregion

		#region inner stuff

		void OnBuyableAttemptsIconLoaded ( Sprite sprite )
		{
			// A null sprite shows the spinner instead of the image. An unassigned or destroyed
			// image skips both changes, since Unity's null check covers destroyed objects.
			if( _buyableAttemptsImage != null )
			{
				bool ready = sprite != null;

				_buyableAttemptsImage.gameObject.SetActive( ready );

				if( _buyableAttemptsSpinner != null )
				{
					_buyableAttemptsSpinner.SetActive( !ready );
				}
			}
		}
		#endregion


		#region MVVM bindings
		[UsedImplicitly]
		public List< ClanHhNpcItemViewModel > Enemies
		{
			get
			{
				throw new NotSupportedException();
			}

			set
			{
				// Old item views are closed and forgotten before new ones are shown, so the list
				// holds views for the latest value only. A null value throws at value.Count after
				// the old views are already closed.
				_enemies.ForEach( x => x.Close() );
				_enemies.Clear();
				for( int i = 0; i < value.Count; i++ )
				{
					// Each item view is created under the scroller content and paired with the
					// view model at the same index, so the list order gives the on-screen order.
					var item = GuiManager.ShowComponent< ClanHhNpcItemView >( _scroller.content, value[i] );
					_enemies.Add( item );
				}
			}
		}
		#endregion
	}
}
