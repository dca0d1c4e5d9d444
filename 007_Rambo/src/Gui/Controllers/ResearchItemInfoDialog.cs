/*
 * Info dialog for a research item: title, one-based level, description, detail rows, and a 3D
 * preview from a PreviewRenderer. Init subscribes to the GUI manager's TopChanged event, and
 * OnDispose unsubscribes. The preview renderer is created unparented and inactive. It is shown
 * only while the dialog is open: both OnOpened and the load callback call ShowPreview, so
 * whichever comes last shows it. Back, including the Android back button, runs the stored callback
 * and then closes.
 */
using Elravan.Locale;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Data;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Elravan.Rambo.Resources;
using Rambo.Common;

namespace Rambo.Gui.Controllers
{
  [Resource("Gui/UnitUpgradeDialog/ResearchItemInfoDialog")]
  public class ResearchItemInfoDialog : GuiController
  {
    [SerializeField]
    private Vector3 _previewItemRotation;

    [SerializeField]
    private Text _title;

    [SerializeField]
    private Text _levelLabel;

    [SerializeField]
    private Text _description;

    [SerializeField]
    private VerticalLayoutGroup _detailsContainer;

    [SerializeField]
    private GameObject _detailsItemPrefab;

    [SerializeField]
    private GameObject _previewRendererPrefab;

    [SerializeField]
    private RectTransform _imageRect;

    [SerializeField]
    private GameObject _spinner;

    [SerializeField]
    private SpritesMap _spritesMap;

    private PreviewRenderer _previewRenderer;

    private Action _prevDialogCallback;

    public void Init( InfoDialogEntry entry, Action backCallback = null, bool showBonus = true )
    {
      _guiManager.TopChanged += OnTopChanged;
      _prevDialogCallback = backCallback;

      int level = entry.Level;
      _title.text = entry.Name.Localize().ToUpperInvariant();
      // entry.Level is zero-based for display, so level 0 shows as 1.
      _levelLabel.text = "formated_level".Localize( level + 1 ).ToUpperInvariant();
      _description.text = entry.Desc.Localize();

      InitializeDetails(entry.GetDetails(false, showBonus));
      InitializePreview(entry);
    }

    private void InitializeDetails(List<ItemDetailsEntry> entries)
    {
      foreach ( ItemDetailsEntry entry in entries )
      {
        InfoDetailsElement element = _detailsItemPrefab
          .gameObject.InstantiateInParent<InfoDetailsElement>( _detailsContainer.transform, false );
        element.Init( entry, _spritesMap );
      }
    }

    private void InitializePreview(InfoDialogEntry entry)
    {
      // Created with no parent and inactive, so it appears only once ShowPreview runs.
      _previewRenderer = _previewRendererPrefab.InstantiateInParent<PreviewRenderer>(parent: (Transform)null, activate: false );

      // _spinner.SetActive is passed as a callback, which lets the renderer toggle the spinner
      // while it loads.
      _previewRenderer.Init( entry.PrefabId, _imageRect, _previewItemRotation, entry.Rotatable, _spinner.SetActive, OnPreviewLoaded );
    }

    private void OnPreviewLoaded( GameObject go )
    {
      ShowPreview();
    }

    protected override void OnOpened()
    {
      ShowPreview();
    }

    private void ShowPreview()
    {
      // Guards the load callback arriving before the dialog opens. OnOpened then shows the
      // preview.
      if ( !IsDialogOpened )
      {
        return;
      }

      if ( _previewRenderer != null )
      {
        _previewRenderer.Show( true );
      }
    }

    public void OnBackClicked()
    {
      if (_prevDialogCallback != null)
      {
        _prevDialogCallback();
      }

      Close();
    }

    protected override void OnClose()
    {
      // The preview is destroyed before the base close runs. OnDispose repeats this, and the null
      // check makes the second call a no-op.
      DestroyPreviewRenderer();
      base.OnClose();
    }

    protected override void OnDispose()
    {
      base.OnDispose();

      _guiManager.TopChanged -= OnTopChanged;

      _prevDialogCallback = null;

      DestroyPreviewRenderer();
    }

    private void OnTopChanged(IGuiView view)
    {
      // While the game is loading, visibility is left unchanged. Otherwise the preview is active
      // only when this dialog is the top view.
      if (_previewRenderer != null && !GameStateTools.IsLoading(GameStateManager.GameState))
      {
        _previewRenderer.gameObject.SetActive(ReferenceEquals(view, this));
      }
    }

    private void DestroyPreviewRenderer()
    {
      // The gameObject check also covers a renderer object that Unity has already destroyed.
      if (_previewRenderer != null && _previewRenderer.gameObject != null)
      {
        Destroy(_previewRenderer.gameObject);
        _previewRenderer = null;
      }
    }

    public override bool OnAndroidBackButton()
    {
      // The Android back button behaves exactly like the on-screen back button.
      OnBackClicked();
      return true;
    }
  }
}
