/*
 * Shows a pre-battle preview screen with a unit strip, reward rows, the attack cost and the
 * enemy's name, level and rating. The data comes from an IScreenPreviewViewModel through the
 * bindings set up in PrepareBindings. Each bound property's setter draws or forwards its value, so
 * data flows from the view model through the setter to the widgets. Subclasses supply StartAttack,
 * which the attack button calls. Start adjusts the main and carrier screens for the preview, and
 * OnDispose takes the main screen out of preview mode when the component is enabled.
 */
using System;
using System.Collections.Generic;
using Rambo.Gui.Controllers.Elements;
using Elravan.Gui;
using Elravan.Locale;
using Rambo.Services.ViewServices;
using Rambo.Utils;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Rambo.GlobalMap;
using Rambo.Models;

namespace Rambo.Gui.Controllers.PreviewScreens
{
    public abstract class ScreenPreview<T> : GuiView<T>, IScreenPreview where T : class, IScreenPreviewViewModel
    {
	    #region Fields

	    [SerializeField] protected LocalScreenBackButton _homeButton;
        [SerializeField] protected Button _attackButton;
	    [SerializeField] private Text _attackPriceLabel;
	    [SerializeField] protected Text _unitsHeader;
	    [SerializeField] protected RectTransform _unitsContainer;
        [SerializeField] protected GameObject _unitItemPrefab;
		[SerializeField] protected GameObject _rewardsContainer;
		[SerializeField] protected GameObject _rewardItemsContainer;

		/// <summary>
		/// Unit views created by DrawUnits. They are kept so a redraw removes only those children
		/// of _unitsContainer and leaves any others in place.
		/// </summary>
		private List<GameObject> _units = new List<GameObject>();
		/// <summary>
		/// The channels are written as 0–255 values and divided by 255 because Color takes 0–1
		/// components. This color is applied to every reward row's count.
		/// </summary>
		private Color _countColor = new Color(255/255f, 209/255f, 128/255f);

	    #endregion

	    #region Properties

	    private string UnitsTitle
		{
			get { return null; }
			set { _unitsHeader.text = value; }
		}

		private int AttackPriceText
		{
			get { return 0; }
			// The cost is formatted through Formatter.SplitNumber before it is shown.
			set { _attackPriceLabel.text = Formatter.SplitNumber(value); }
		}

		private List<RewardAppearanceViewModel> Rewards
		{
			get { return null; }
			set { DrawRewards(value); }
		}

		private List<SquadElementParams> Units
		{
			get { return null; }
			set { DrawUnits(value); }
		}

		private bool IsInited
		{
			get { return false; }
			set
			{
				// A false value is ignored, so a later false binding does not disable a component
				// that is already enabled.
				if (!value) return;

				enabled = true;
			}
		}

		private EnemyScoutParams EnemyParams
		{
			get { return default(EnemyScoutParams); }
			// Forwards the enemy's name, level and rating to the main screen and switches it into
			// preview mode; OnDispose switches it back.
			set { GuiManager.TryGet<ScreenMain>(screen => screen.SetPreviewMode(true, value.Name, value.Level, value.Rating)); }
		}

		#endregion
        
        #region Methods

		protected override void Start()
		{
			base.Start();

			_attackButton.onClick.AddListener(StartAttack);
			
			GuiManager.TryGet<ScreenMain>(mainScreen => mainScreen.HideInfoPanelsButtons());
			GuiManager.TryGet<ScreenCarrierMain>(mainCarrierScreen => mainCarrierScreen.DestroyWarPanel());

            // Records the concrete subclass type, not ScreenPreview itself, in GameStateManager.
            GameStateManager.LastScreenPreviewType = GetType();
        }

	    protected override void PrepareBindings()
	    {
		    base.PrepareBindings();

		    Bind(() => UnitsTitle, vm => vm.UnitsTitle);
		    Bind(() => AttackPriceText, vm => vm.AttackPrice);
		    Bind(() => Rewards, vm => vm.Rewards);
		    Bind(() => Units, vm => vm.Units);
		    Bind(() => IsInited, vm => vm.IsInited);
			Bind(() => EnemyParams, vm => vm.EnemyParams);
		}

	    protected abstract void StartAttack();

	    private void DrawRewards(List<RewardAppearanceViewModel> vms)
	    {
		    var gui = Use<IGuiManager>();
		    // The whole rewards block is hidden when the list is empty, and the loop below then
		    // adds nothing.
		    _rewardsContainer.gameObject.SetActive(vms.Any());
		    vms.ForEach(vm =>
		    {
			    var element = gui.ShowComponent<RewardElementView>(_rewardItemsContainer.transform, vm, RewardAppearanceType.Row);
			    element.BackgroundVisible = false;
			    element.CountColor = _countColor;
		    });
	    }

		protected virtual void DrawUnits(List<SquadElementParams> parameters)
		{
			// Redraws are skipped while the container is inactive, so units set at that time leave
			// the previous drawing as it was.
			if (_unitsContainer.gameObject.activeSelf == false)
			{
				return;
			}

			_unitsContainer.transform.RemoveAllChildren(_units.Contains);
			_units.Clear();
			// Items are laid out left to right with a 3-unit gap. For example, widths 100 and 80
			// with heights 50 and 60 give positions 0 and 103 and a container of 186 by 60, the
			// trailing gap included.
			var marginX = 3;
			var totalWidth = 0f;
			var totalHeight = 0f;
			parameters.ForEach(p =>
			{
				var view = _unitItemPrefab.InstantiateInParent<PreviewSquadElement>(_unitsContainer, false);
				_units.Add(view.gameObject);
				view.transform.localPosition = new Vector3(totalWidth, 0);
				var rect = view.transform as RectTransform;
				totalWidth += rect.sizeDelta.x + marginX;
				totalHeight = Mathf.Max(totalHeight, rect.sizeDelta.y);
				view.Init(p.HeroIcon, p.UnitsIcon, p.Count, p.IsHeroDead, p.HasInnerGroups);
			});
			_unitsHeader.gameObject.SetActive(parameters.Any());
			_unitsContainer.sizeDelta = new Vector2(totalWidth, totalHeight);
		}

		protected override void OnDispose()
	    {
		    // Preview mode is reset only when the component is enabled, which the IsInited binding
		    // turns on.
		    if (enabled)
		    {
				GuiManager.TryGet<ScreenMain>(screen => screen.SetPreviewMode(false, null, null, null));
			}
		    
			base.OnDispose();
	    }

	    public override bool OnAndroidBackButton()
	    {
		    // The Android back key acts like pressing the home button, and the method returns
		    // true.
		    _homeButton.OnClick();
		    return true;
	    }

        #endregion
    }
}
