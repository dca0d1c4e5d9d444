/*
 * A dialog that shows a map item's title, level and description, a list of detail rows with
 * headers, and a rendered 3D preview. Init fills the texts and rows and starts loading the
 * preview. OnOpened and the load callback both call ShowPreview, so the preview appears once the
 * dialog is open and the model has loaded, whichever happens last. The dialog listens to the GUI
 * manager's top-view changes to hide detail tooltips and to show the preview object only while
 * this dialog is on top. The preview renderer is destroyed on close and on dispose.
 */
using System;
using System.Collections.Generic;
using lanvetor.rambo.defData;
using Elravan.Locale;
using Elravan.Resources;
using UnityEngine;
using UnityEngine.UI;
using Rambo.Models;
using Rambo.Fx;
using Rambo.Common;
using Rambo.Extension;
using Rambo.Gui.Data;
using Rambo.Gui.Controllers.Elements;

namespace Rambo.Gui.Controllers
{
    [Resource("Gui/InfoDialog")]
    public class InfoDialog : GuiController
    {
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
        private GameObject _headerItemPrefab;

        [SerializeField]
        private GameObject _previewRendererPrefab;

        [SerializeField]
        private Vector3 _previewItemRotation;

        [SerializeField]
        private RectTransform _imageRect;

        [SerializeField]
        private GameObject _spinner;

        [SerializeField]
        private SpritesMap _spriteMap;

        private PreviewRenderer _previewRenderer;
        /// <summary>
        /// Set only for storage models; once the preview loads, it goes to the preview's render
        /// helper as a disable factor.
        /// </summary>
        private float? _filledStatus;

    //---------------------------------------------------------------------------------------------
        public void Init(IMapItemModel model)
        {
            // Storage items also carry a filled status, which is read before the shared Init
            // overload runs.
            ResStorageModel rm = model as ResStorageModel;
            if (rm != null)
            {
                _filledStatus = rm.GetFilledStatus();
            }

            Init(model.MapItemDef, model.Level, model.GetDetailsInfo(false));
        }

    //---------------------------------------------------------------------------------------------
        public virtual void Init(MapItemDef mapItemDef, int level, List<ItemDetailsEntry> entries)
        {
            // Subscribed here and removed again in OnDispose.
            _guiManager.TopChanged += OnTopChanged;

            _title.text = mapItemDef.GetFormattedName().ToUpperInvariant();
            // level is zero-based, so level 0 is shown as 1 in the localized format.
            _levelLabel.text = string.Format(LocalizedStringExtensions.Localize("formated_level").ToUpperInvariant(), level + 1);
            _description.text = mapItemDef.desc.Localize();

            InitializeDetails(entries);
            // Looks up the prefab of the "idle" state at this level, so level must be a valid
            // index into mapItemDef.levels.
            InitializePreview(mapItemDef.levels[level].states["idle"].prefabId);
        }

    //---------------------------------------------------------------------------------------------
        private void AddHeader(ItemDetailsEntry entry)
        {
            InfoHeaderElement element = _headerItemPrefab.InstantiateInParent<InfoHeaderElement>(_detailsContainer.transform);
            element.Init(entry.Label);
        }

    //---------------------------------------------------------------------------------------------
        private void AddDetails(ItemDetailsEntry entry)
        {
            InfoDetailsElement element = _detailsItemPrefab.InstantiateInParent<InfoDetailsElement>(_detailsContainer.transform);
            element.Init(entry, _spriteMap);
        }

    //---------------------------------------------------------------------------------------------
        private void InitializeDetails(List<ItemDetailsEntry> entries)
        {
            // Rows are created in list order, so each header appears above the entries that follow
            // it in the list.
            foreach (ItemDetailsEntry entry in entries)
            {
                if (entry.IsHeader)
                {
                    AddHeader(entry);
                    continue;
                }

                AddDetails(entry);
            }
        }

    //---------------------------------------------------------------------------------------------
        private void InitializePreview(string prefabId)
        {
            // Created with no parent, outside the dialog's hierarchy, so DestroyPreviewRenderer
            // has to destroy it explicitly.
            _previewRenderer = _previewRendererPrefab.InstantiateInParent<PreviewRenderer>((Transform)null);
            // _spinner.SetActive is handed over as a bool callback, so the renderer can switch the
            // spinner itself.
            _previewRenderer.Init(prefabId, _imageRect, _previewItemRotation, false, _spinner.SetActive, OnPreviewLoaded);
        }

    //---------------------------------------------------------------------------------------------
        protected override void OnOpened()
        {
            ShowPreview();
        }

    //---------------------------------------------------------------------------------------------
        private void OnPreviewLoaded(GameObject previewObject)
        {
            if (_filledStatus != null)
            {
                // The cast unwraps the value checked just above, and the loaded object must carry
                // a RenderHelper component.
                previewObject.GetComponent<RenderHelper>().SetDisableFactor((float) _filledStatus);
            }

            _previewRenderer.TryShowIdleAnimation();
            ShowPreview();
        }

    //---------------------------------------------------------------------------------------------
        private void ShowPreview()
        {
            // Skipped until the dialog is open; OnOpened calls this method again at that point.
            if (!IsDialogOpened)
            {
                return;
            }

            if (_previewRenderer != null)
            {
                _previewRenderer.Show();
                // The spinner stays visible while the model is still loading.
                _spinner.SetActive(!_previewRenderer.IsLoaded);
            }
        }

    //---------------------------------------------------------------------------------------------
        public void OnCloseClicked()
        {
            DestroyPreviewRenderer();
            Close();
        }
    
    //---------------------------------------------------------------------------------------------
        private void DestroyPreviewRenderer()
        {
            // Unity's overloaded null checks also treat a destroyed object as null, so a renderer
            // that is already gone is skipped.
            if (_previewRenderer != null && _previewRenderer.gameObject != null)
            {
                GameObject.Destroy(_previewRenderer.gameObject);
                // Clearing the reference makes later calls do nothing, such as the call from
                // OnDispose after OnCloseClicked.
                _previewRenderer = null;
            }
        }
    
    //---------------------------------------------------------------------------------------------
        private void OnTopChanged(IGuiView view)
        {
            // Tooltips are hidden whenever another view comes on top.
            if(!ReferenceEquals(view, this))
            {
                InfoDetailsElement[] elements = _detailsContainer.GetComponentsInChildren<InfoDetailsElement>();

                if (elements != null)
                {
                    foreach (InfoDetailsElement element in elements)
                    {
                        element.HideTooltip();
                    }
                }
            }
            
            // The preview object is only visible while this dialog is on top; it is left as it is
            // while the game is loading.
            if (_previewRenderer != null && !GameStateTools.IsLoading(GameStateManager.GameState))
            {
                _previewRenderer.gameObject.SetActive(ReferenceEquals(view, this));
            }
        }

        protected override void OnDispose()
        {
            base.OnDispose();
            _guiManager.TopChanged -= OnTopChanged;
            DestroyPreviewRenderer();
        }
    }

}
