/*
 * Shows clan members ranked by headhunting points in a scroll area. Bindings push the member list,
 * the empty flag and the empty text from the view model. Assigning the list destroys the old rows
 * and builds one ClanMemberElement per member whose points are not negative. Show and Hide toggle
 * the object, clear rows, manage the TopChanged subscription and call the view model's OnShow and
 * OnHide.
 */
using System.Collections.Generic;
using Elravan.Common;
using Elravan.Locale;
using Rambo.Clans.Data;
using UnityEngine;
using UnityEngine.UI;
using Color = UnityEngine.Color;

namespace Rambo.Gui.Controllers.Clans.Headhunting
{
	public class ClanHeadhantingTopView : GuiView<ClanHeadhantingTopViewModel>
	{
		[SerializeField] private ScrollRect _scroller;
		[SerializeField] private Text _noResultText;
		private readonly List<ClanMemberElement> _members = new List<ClanMemberElement>();
		private List<ClanMemberData> _shownMembers;

		private const int _forceScrollStep = 15;
		private float? _targetScrollPosition;

		public void Show()
		{
			ClearContent();
			ViewModel.OnShow();

			// Removing before adding keeps repeated Show calls from attaching the handler twice.
			GuiManager.TopChanged -= OnTopChanged;
			GuiManager.TopChanged += OnTopChanged;

			gameObject.SetActive(true);
		}

		public void Hide()
		{
			gameObject.SetActive(false);
			ClearContent();

			GuiManager.TopChanged -= OnTopChanged;

			ViewModel.OnHide();
		}

		private bool NoResultTextVisible
		{
			get { return _noResultText.gameObject.activeSelf; }
			// Shows the empty text and hides the list content together, so only one of the two is
			// visible.
			set
			{
				_noResultText.gameObject.SetActive(value);
				_scroller.content.gameObject.SetActive(!value);
			}
		}

		public string NoResultText
		{
			get { return _noResultText.text; }
			set { _noResultText.text = value; }
		}

		/// <summary>
		/// Any change of the top GUI view closes role dropdowns that are open on the rows.
		/// </summary>
		private void OnTopChanged(IGuiView guiView)
		{
			foreach (var member in _members)
			{
				member.HideRoleDropdownList();
			}
		}

		private void ClearContent()
		{
			foreach (var member in _members)
			{
				// Skips rows whose objects were already destroyed elsewhere, which Unity's
				// overloaded null check reports as null.
				if (member != null && member.gameObject != null)
				{
					Destroy(member.gameObject);
				}
			}
			_members.Clear();
		}

		private List<ClanMemberData> ShowMembers
		{
			get { return _shownMembers; }
			set
			{
				_shownMembers = value;
				ClearContent();

				// Negative points (the view model stores -1 for members without a headhunting
				// entry) skip a row but still use an index, so after skipping index 2 the next row
				// gets Place 3. Init's flag is true only for the list's last item, so no row gets
				// it when that item is skipped.
				for (var i = 0; i < value.Count; i++)
				{
					var member = value[i];
                    if(member.ClanChestPoints < 0)
                        continue;
					member.Place = i;
					var clanMemberView = GuiManager.ShowComponent<ClanMemberElement>(_scroller.content);
					GuiManager.ShareContainer(clanMemberView);
					clanMemberView.SetUserRole(member.Role);
					clanMemberView.SetPlaceVisible(false);
					clanMemberView.SetDonateLevelVisible(false);
					clanMemberView.SetRatingVisible(false);
                    clanMemberView.SetClanChestPointsVisible(true);
					clanMemberView.Init(member, i >= value.Count - 1);
					clanMemberView.SetClanWarParticipationVisible(false);
					clanMemberView.SetClanHeadhuntingParticipationVisible(false);
					_members.Add(clanMemberView);
				}
			}
		}

		/// <summary>
		/// Each frame adds 15 to y until within 15 of the target, then snaps to it and restores
		/// elastic movement. Example: y 0, target 40 goes 15, 30, then snaps to 40.
		/// </summary>
		private void Update()
		{
			if (_targetScrollPosition.HasValue)
			{
				var mTrans = (RectTransform)_scroller.content.transform;
				if (Mathf.Abs(mTrans.anchoredPosition.y - _targetScrollPosition.Value) < _forceScrollStep)
				{
					mTrans.anchoredPosition = new Vector2(mTrans.anchoredPosition.x, _targetScrollPosition.Value);
					_targetScrollPosition = null;
					_scroller.movementType = ScrollRect.MovementType.Elastic;
				}
				else
				{
					mTrans.anchoredPosition = new Vector2(mTrans.anchoredPosition.x,
						mTrans.anchoredPosition.y + _forceScrollStep);
				}
			}
		}

		/// <summary>
		/// Disposal goes through Hide, so rows are destroyed and the view model's OnHide runs.
		/// </summary>
		protected override void OnDispose()
		{
			Hide();
		}

		protected override void PrepareBindings()
		{
			Bind(() => NoResultTextVisible, vm => vm.NoResultTextVisible);
			Bind(() => NoResultText, vm => vm.NoResultText);
			Bind(() => ShowMembers, vm => vm.ShowMembers);
		}
	}
}
