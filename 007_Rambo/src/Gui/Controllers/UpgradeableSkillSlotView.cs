/*
 * Drives the Unity widgets of one upgradeable hero skill slot: stars, a consumable progress bar,
 * status labels, an add button and three tooltip buttons. PrepareBindings binds seven view
 * properties to the matching view-model properties, and each setter pushes its value into the
 * widgets. OnCreate hands the tooltip buttons view-model factory methods. The owner must call Init
 * to supply the element tooltip's button entries and the add-button handler.
 * _needConsumableCurrent remembers the last bar maximum so that the progress bar is only rebuilt
 * when that maximum changes.
 */
using System.Collections.Generic;
using Elravan.Locale;
using Rambo;
using Rambo.Extension;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Data;
using Rambo.Gui.Tooltips;
using Rambo.Utils.GuiEffect;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
	[Resource("Gui/Heroes/UpgradeableSkillSlotItem")]
	public class UpgradeableSkillSlotView : SkillSlotItemView<UpgradeableSkillSlotViewModel>
	{
		[Header("TooltipButtons")] 
		[SerializeField] 
		private TooltipButton _progressBarTooltipButton;

		[SerializeField] 
		private ButtonHelpTooltip _elementTooltipButton;

		[SerializeField] 
		private TooltipButton _addTooltipButton;

		[Header("Stars")]
		[SerializeField]
		private AnimatedHeroStars _stars;

		[SerializeField]
		private GameObject _starsContainer;
		
		[Space(10)]
		[SerializeField]
		private Button _slotAddButton;

		[Header("Progress bar")]
		[SerializeField]
		private GameObject _progressBarParent;

		[SerializeField]
		private BoostHeroDialogProgressBar _progressBar;
		
		[SerializeField]
		private Image _progressBarBg;

		[SerializeField]
		private GameObject _lockIcon;
		
		[SerializeField]
		private Image _progressBarButtonImage;
		
		[Space(10)]
		[SerializeField]
		private Text _restrictionText;

		[SerializeField]
		private Text _maximalLevelString;
		
		[SerializeField]
		private Text _progressBarText;
		
		
		/// <summary>
		/// Set by Init and read each time the element tooltip is created; before Init runs, the
		/// tooltip's entry list holds null.
		/// </summary>
		private ButtonCallbackEntry _hasSkillEntry;
		private ButtonCallbackEntry _emptyEntry;


		/// <summary>
		/// int.MinValue sentinel makes the first NeedConsumableCount assignment, including 0,
		/// always differ and initialise the bar.
		/// </summary>
		private int _needConsumableCurrent = int.MinValue;
		
		public override void OnCreate()
		{
			base.OnCreate();

			// The buttons are given the view model's factory methods rather than built tooltip
			// view models.
			_progressBarTooltipButton.Setup<NextTalentLevelTooltip>(ViewModel.CreateNextLevelTooltipViewModel);
			
			_addTooltipButton.Setup<SpendSkillConsumableTooltip>(ViewModel.CreateSpendConsumableTooltipViewModel);
			
			// State is read inside the handler, so the text matches the slot state when the
			// tooltip is created, not when OnCreate runs.
			_elementTooltipButton.OnTooltipCreated += tooltip => 
			{
				SkillSlotItemViewModel.SkillSlotState state = ViewModel.State;

				HelpTooltipButton helpTooltip = tooltip as HelpTooltipButton;
				
				// Only the HasSkill bit is tested; any state without it gets the "too low" text
				// and the empty-slot entry.
				if (state.HasFlag(SkillSlotItemViewModel.SkillSlotState.HasSkill))
				{
					helpTooltip.Init("change_talant".Localize(), new List<ButtonCallbackEntry>() { _hasSkillEntry });
				}
				else
				{
					helpTooltip.Init("boost_hero_dialog_too_low_fuse".Localize(), new List<ButtonCallbackEntry>() { _emptyEntry });
				}
			};
		}
		
		/// <summary>
		/// Each call adds another listener, so calling Init twice runs the add handler twice per
		/// click.
		/// </summary>
		public void Init(ButtonCallbackEntry hasSkillEntry, ButtonCallbackEntry emptyEntry, UnityEngine.Events.UnityAction addButtonClick)
		{
			_hasSkillEntry = hasSkillEntry;
			_emptyEntry = emptyEntry;
			
			_slotAddButton.onClick.AddListener(addButtonClick);
		}

		/// <summary>
		/// The base setter runs first. The add button shows only for an own hero whose state equals
		/// Empty exactly, so a combined flag value hides it. An unavailable hero gets a
		/// non-interactable, desaturated button and no add tooltip.
		/// </summary>
		public override SkillSlotItemViewModel.SkillSlotState State
		{
			set
			{
				base.State = value;

				_slotAddButton.gameObject.SetActive(ViewModel.IsOwnHero && value == SkillSlotItemViewModel.SkillSlotState.Empty);
				bool heroAvailable = ViewModel.IsHeroAvailable;
				_slotAddButton.interactable = heroAvailable;
				
				_addTooltipButton.gameObject.SetActive(heroAvailable);
				
				GuiEffect.DesaturateEnable(!heroAvailable, _slotAddButton.gameObject, this);
			}
		}

		public UpgradeableSkillSlotViewModel.ProgressBarState ProgressBarState
		{
			get { return ViewModel.BarState; }
			// Resets the lock icon, tooltip button and desaturation first, so each case only sets
			// what differs. MaximalLevel leaves the background colour from the previous state. A
			// value combining several flags matches no case and receives only this reset.
			set
			{
				_lockIcon.SetActive(false);
				_progressBarTooltipButton.gameObject.SetActive(true);
				GuiEffect.DesaturateEnable(false, _progressBarButtonImage.gameObject, this);
				
				switch (value)
				{
					case UpgradeableSkillSlotViewModel.ProgressBarState.Hiden:
						_progressBarParent.SetActive(false);
						// Hides the whole bar and all three labels.
						SetActiveBarText(regularBarText: false, restrictionText: false, false);
						break;
					case UpgradeableSkillSlotViewModel.ProgressBarState.SkillRestrictionLocked:
					{
						_progressBarParent.SetActive(true);
						_lockIcon.SetActive(true);
						
						_progressBarBg.color = _colorsMap.GetColor("hidenProgressBarBg");
						_progressBarTooltipButton.gameObject.SetActive(false);
						SetActiveBarText(regularBarText: false, restrictionText: true, false);
						break;
					}
					// Same as the restriction lock, except that the bar button image is also
					// desaturated.
					case UpgradeableSkillSlotViewModel.ProgressBarState.SkillLevelLocked:
					{
						_progressBarParent.SetActive(true);
						_lockIcon.SetActive(true);
						
						_progressBarBg.color = _colorsMap.GetColor("hidenProgressBarBg");
						_progressBarTooltipButton.gameObject.SetActive(false);
						GuiEffect.DesaturateEnable(true, _progressBarButtonImage.gameObject, this);
						SetActiveBarText(regularBarText: false, restrictionText: true, false);
						break;
					}
					case UpgradeableSkillSlotViewModel.ProgressBarState.Showing:
					{
						_progressBarParent.SetActive(true);
						_lockIcon.SetActive(false);
						SetActiveBarText(regularBarText: true, restrictionText: false, false);
						_progressBarBg.color = _colorsMap.GetColor("showingProgressBarBg");
						break;
					}
					case UpgradeableSkillSlotViewModel.ProgressBarState.MaximalLevel:
						SetActiveBarText(regularBarText: false, restrictionText: false, maximalLevel: true);
						_progressBarParent.SetActive(true);
						_lockIcon.SetActive(false);
						break;
				}
			}
		}

		public UpgradeableSkillSlotViewModel.TooltipFlags TooltipButtonFlags
		{
			get { return ViewModel.Tooltips; }
			// Each flag toggles one tooltip component independently; None disables all three.
			set
			{
				_progressBarTooltipButton.enabled = value.HasFlag(UpgradeableSkillSlotViewModel.TooltipFlags.ProgressBarTooltip);
				_elementTooltipButton.enabled = value.HasFlag(UpgradeableSkillSlotViewModel.TooltipFlags.ElementTooltip);
				_addTooltipButton.enabled = value.HasFlag(UpgradeableSkillSlotViewModel.TooltipFlags.AddTooltip);
			}
		}

		public string RestrictionText
		{
			get { return ViewModel.RestrictionText; }
			set
			{
				_restrictionText.text = value;
			}
		}

		public string MaximalLevelText
		{
			get { return ViewModel.MaximalLevelText; }
			set
			{
				_maximalLevelString.text = value;
			}
		}

		public int StarCount
		{
			get { return ViewModel.StarCount; }
			set
			{
				// If either star reference is unassigned, the setter does nothing. Old stars are
				// cleared before rebuilding, and a count of zero or less hides the container.
				if (_stars != null && _starsContainer != null)
				{
					_stars.Clear();
					
					if (value <= 0)
					{
						_starsContainer.SetActive(false);
					}
					else
					{
						_starsContainer.SetActive(true);
						_stars.Init(value, TextAnchor.MiddleCenter);
					}
				}
			}
		}
		
		public int NeedConsumableCount
		{
			get { return ViewModel.NeedConsumableCount; }
			set
			{
				// A repeated value skips re-initialisation, so the current fill is not reset. For
				// example, 5 builds the bar with the points {0, 5}.
				if (_needConsumableCurrent != value)
				{
					_needConsumableCurrent = value;
					_progressBar.Init(new int[] { 0, value });
				}
			}
		}
		
		public int SpentConsumableCount
		{
			get { return ViewModel.SpentConsumableCount; }
			set
			{
				// The value animates while the dialog is open and is set instantly otherwise; the
				// same number is passed for both arguments.
				if (IsDialogOpened)
				{
					_progressBar.SetValueAnimated(value, value);
				}
				else
				{
					_progressBar.SetValue(value, value);
				}
			}
		}
		protected override void PrepareBindings()
		{
			base.PrepareBindings();
			
			this.Bind(() => StarCount, vm => vm.StarCount);
			this.Bind(() => ProgressBarState, vm => vm.BarState);
			this.Bind(() => TooltipButtonFlags, vm => vm.Tooltips);
			this.Bind(() => RestrictionText, vm => vm.RestrictionText);
			this.Bind(() => MaximalLevelText, vm => vm.MaximalLevelText);
			this.Bind(() => NeedConsumableCount, vm => vm.NeedConsumableCount);
			this.Bind(() => SpentConsumableCount, vm => vm.SpentConsumableCount);
		}

		/// <summary>
		/// The null checks let the prefab omit any of the three labels. Exactly the requested
		/// labels end up visible.
		/// </summary>
		private void SetActiveBarText(bool regularBarText, bool restrictionText, bool maximalLevel)
		{
			if (_progressBarText != null)
			{
				_progressBarText.gameObject.SetActive(regularBarText);
			}
			
			if (_restrictionText != null)
			{
				_restrictionText.gameObject.SetActive(restrictionText);
			}

			if (_maximalLevelString != null)
			{
				_maximalLevelString.gameObject.SetActive(maximalLevel);
			}
		}
	}
}
