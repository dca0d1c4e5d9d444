/*
 * Research dialog that fills a grid with element views for one of two tabs: units with mines, or
 * actions. OnUnitsSelected and OnActionsSelected build child view models and sort them by their
 * headquarters restriction step. They hand the result to InitializeContent, which empties the grid
 * and pads it with coming-soon placeholders. Clicking info or upgrade on an element opens a
 * follow-up dialog and closes this one. That dialog gets a callback that reopens this dialog on
 * the same tab index.
 */
using Elravan.Locale;
using Rambo.Extension;
using Rambo.Gui.Controllers.Elements.Upgrade;
using Rambo.Gui.Data;
using Rambo.Gui.Tabs;
using lanvetor.rambo.defData;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
  [Resource("Gui/UnitUpgradeDialog/ResearchDialog")]
  public class ResearchDialog : GuiController
  {
    /// <summary>
    /// Starting at Undefined means the first selection of either tab always builds content.
    /// </summary>
    private enum DialogTabType
    {
      Undefined = -1,
      Units,
      Actions
    }

    /// <summary>
    /// The grid is padded with placeholders up to this count. Eight or more real items means no
    /// placeholders.
    /// </summary>
    private const int _maxItems = 8;

    [SerializeField]
    private GameObject _comingSoonPrefab;

    [SerializeField]
    private Text _title;

    [SerializeField]
    private GridLayoutGroup _grid;

    [SerializeField]
    private DialogTabsManager _tabsManager;
    private List<ITab> _tabCallbacks;

    private List<ResearchElementView> _upgradeItems;

    private DialogTabType _selectedTab = DialogTabType.Undefined;

    /// <summary>
    /// Selects the tab by index and sets the title, localized and uppercased with the invariant
    /// culture.
    /// </summary>
    public void Init( int tabIndx = 0 )
    {
      _tabsManager.SelectTab( tabIndx );
      _title.text = "research_dialog_title".Localize().ToUpperInvariant();
    }

    private void OnInfoClicked( InfoDialogEntry entry )
    {
      // An entry counts as a research item when its DefId is an action key. The flag is passed on
      // to the info dialog.
      bool isResearchItem = false;
      if ( _logic.Defs.actions.ContainsKey( entry.DefId ) )
        isResearchItem = true;

      // The tab index is captured before Close, so the back callback can reopen the dialog on the
      // same tab.
      int selectedTabIndex = _tabsManager.SelectedTab;
      _guiManager.ShowDialog<ResearchItemInfoDialog>( true, true ).Init(
        entry, () => _guiManager.ShowDialog<ResearchDialog>( true, true ).Init( selectedTabIndex ),
        isResearchItem );

      Close();
    }

    private void OnUpgradeClicked( InfoDialogEntry entry )
    {
      int selectedTabIndex = _tabsManager.SelectedTab;
      _guiManager.ShowDialog<ResearchItemUpgradeDialog>( true, true ).Init(
        entry,
        () => _guiManager.ShowDialog<ResearchDialog>( true, true ).Init( selectedTabIndex ) );
      Close();
    }

    public void OnCloseClicked()
    {
      Close();
    }

    /// <summary>
    /// Unsubscribes and destroys the tracked views, then destroys every grid child, which also
    /// removes the coming-soon placeholders that are not tracked. Finally it resets the grid's
    /// vertical anchored position to 0, so a new list starts scrolled to the top.
    /// </summary>
    private void ClearUpgradeItems()
    {
      if ( _upgradeItems != null )
      {
        foreach ( ResearchElementView item in _upgradeItems )
        {
          item.InfoClicked -= OnInfoClicked;
          item.UpgradeClicked -= OnUpgradeClicked;

          Destroy( item.gameObject );
        }
        _upgradeItems = null;
      }

      for ( int i = _grid.transform.childCount - 1; i >= 0; i-- )
      {
        Destroy( _grid.transform.GetChild( i ).gameObject );
      }

      RectTransform gridRectTransform = _grid.RectTransform();
      gridRectTransform.anchoredPosition = new Vector2( gridRectTransform.anchoredPosition.x, 0 );
    }

    public void OnUnitsSelected()
    {
      // Reselecting the current tab does nothing, which keeps the existing grid and its scroll
      // position.
      if ( _selectedTab == DialogTabType.Units )
      {
        return;
      }
      _selectedTab = DialogTabType.Units;

      // Units keep the order from GetSortedUnits. Mines are sorted on their own and then appended
      // after all units.
      List<ResearchElementViewModel> content = _dataCenter.ResearchModel.GetSortedUnits()
        .Select( unit => CreateElementViewModel<UnitResearchElementViewModel>( unit ) ).ToList();
      List<ResearchElementViewModel> mineContent = _dataCenter.Defs.mapItems
        .Where( ( mapItem ) => mapItem.Value is MineDef )
        .Select( ( mapItem ) => CreateElementViewModel<MineResearchElementViewModel>( mapItem.Key ) ).ToList();

      SortContent( mineContent, ( defId ) => _logic.Defs.mapItems[defId].restriction );

      content.AddRange( mineContent );

      InitializeContent( content );
    }

    /// <summary>
    /// The comparer puts items with no restriction first. Two items that both have a headquarters
    /// restriction compare by step, so step 2 sorts before step 5. If either lacks one, the pair
    /// counts as equal. List.Sort is not stable, so equal items may change order.
    /// </summary>
    private void SortContent(List<ResearchElementViewModel> content, Func<string, RestrictionsDef> restrictionAccessor)
    {
      content.Sort( delegate ( ResearchElementViewModel first, ResearchElementViewModel second )
      {
        RestrictionsDef firstRestriction = restrictionAccessor(first.DefId);
        RestrictionsDef secondRestriction = restrictionAccessor(second.DefId);

        if (firstRestriction == null && secondRestriction == null)
        {
          return 0;
        }
        if (firstRestriction == null)
        {
          return -1;
        }
        if (secondRestriction == null)
        {
          return 1;
        }

        bool hasHeadquarterRestrictionFirst = firstRestriction.HasHeadquartersRestriction( out int firstStep );
        bool hasHeadquarterRestrictionSecond = secondRestriction.HasHeadquartersRestriction( out int secondStep );

        if ( !hasHeadquarterRestrictionFirst || !hasHeadquarterRestrictionSecond )
        {
          return 0;
        }

        return firstStep.CompareTo( secondStep );
      } );
    }

    /// <summary>
    /// Creates a child of this dialog's view model. T only picks the element kind, and the result
    /// is returned as the base type.
    /// </summary>
    private ResearchElementViewModel CreateElementViewModel<T>(string defId) where T : ResearchElementViewModel
    {
      T viewModel = ViewModel.CreateChildViewModel<T>();
      viewModel.DefId = defId;
      return viewModel;
    }

    public void OnActionsSelected()
    {
      if ( _selectedTab == DialogTabType.Actions )
      {
        return;
      }
      _selectedTab = DialogTabType.Actions;

      // Actions without levels are left out.
      List<ResearchElementViewModel> content = _dataCenter.Defs.actions
          .Where( action => action.Value.levels != null )
          .Select( action => CreateElementViewModel<ActionResearchElementViewModel>(action.Key)).ToList();

      // First throws InvalidOperationException if no CommandPostDef exists among the map items.
      CommandPostDef commandPostDef = (CommandPostDef)_logic.Defs.mapItems.Values.First( d => d is CommandPostDef );

      SortContent(
        content,
        (defId) =>
        {
          // An action's restriction is the upgrade restriction of the command post level just
          // before the one that grants it. An action granted at level 3 uses
          // levels[2].upgrade.restriction. An action granted at level 0, or at no level, gets null
          // and sorts first.
          int levelLength = commandPostDef.levels.Length;
          for ( int i = 0; i < levelLength; i++ )
          {
            CommandPostLevelDef level = (CommandPostLevelDef)commandPostDef.levels[i];
            if ( level.ability != defId )
              continue;

            return i > 0 ? commandPostDef.levels[i - 1].upgrade.restriction : null;
          }
          return null;
        } );

      InitializeContent( content );
    }

    /// <summary>
    /// Always rebuilds from scratch. Previous views and placeholders are cleared before the new
    /// views are subscribed and tracked.
    /// </summary>
    private void InitializeContent( IEnumerable<ResearchElementViewModel> content )
    {
      ClearUpgradeItems();
      _upgradeItems = new List<ResearchElementView>();

      foreach ( ResearchElementViewModel viewModel in content )
      {
        ResearchElementView view = _guiManager.ShowComponent<ResearchElementView>( _grid.transform, viewModel );
        view.InfoClicked += OnInfoClicked;
        view.UpgradeClicked += OnUpgradeClicked;

        _upgradeItems.Add( view );
      }

      // For example, 5 views get 3 coming-soon placeholders.
      for ( int i = _upgradeItems.Count; i < _maxItems; ++i )
      {
        var comingSoonItem =
            _comingSoonPrefab.InstantiateInParent<ComingSoonItem>( _grid.transform, false );
        comingSoonItem.Init();
      }
    }

    /// <summary>
    /// Also clears the grid views, so their click handlers are unsubscribed when the dialog is
    /// disposed.
    /// </summary>
    protected override void OnDispose()
    {
      base.OnDispose();

      ClearUpgradeItems();
    }
  }
}
