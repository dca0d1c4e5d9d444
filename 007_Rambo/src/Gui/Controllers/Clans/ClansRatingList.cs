/*
 * Shows the clan rating list with a global and a regional tab. It fills a carousel with ranked
 * entries from the clan manager and opens a clan info dialog when an entry is clicked. Init stores
 * settings and requests the global list. Both list and clan info requests share one cancel handle,
 * so each new request cancels the pending one. The class is also the carousel's item factory,
 * creating TopClanElement rows bound to the current clan id and defs.
 */
using System.Collections.Generic;
using Elravan.Locale;
using Rambo.Common;
using Rambo.Gui.Carousel;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using UnityEngine;

namespace Rambo.Gui.Controllers.Clans
{
    public class ClansRatingList : MonoBehaviour, System.IDisposable, ICarouselFactory<TopClanData>
    {
        [SerializeField] private TopClanElement _clanFramePrefab;
        [SerializeField] private CarouselVerticalScroller _scroller;
        [SerializeField] private TopButton _globalTopButton;
        [SerializeField] private TopButton _regionalTopButton;

        private Carousel<TopClanData> _carousel;
        private string _clanInfoRequestClanId;
        private bool _showRatingChanges;
        private lanvetor.rambo.defData.ClanDef _defs;
        private IGuiManager _guiManager;
        private string _clanId;
        private string _region;
        private SelectableGroup _group;
        /// <summary>
        /// Single handle for the latest pending top or clan info request.
        /// </summary>
        private ICancelable _getRequest;
        private IDataCenter _dataCenter;

        /// <summary>
        /// Each row receives the current clan id, defs and the rating-change flag, and reports
        /// clicks back to OnClanClicked.
        /// </summary>
        public ICarouselItem<TopClanData> Create(RectTransform parent)
        {
            var clanUI = _clanFramePrefab.gameObject.InstantiateInParent<TopClanElement>(parent, false);
            clanUI.InitEnvironment(_clanId, _defs, _showRatingChanges, this.OnClanClicked);
            return clanUI;
        }

        /// <summary>
        /// Cancels pending requests, stops top and clan info requests in the clan manager, unhooks
        /// the tab group and empties the carousel.
        /// </summary>
        public void Dispose()
        {
            CancelRequestCallbackHandler();
            if (this._dataCenter != null && this._dataCenter.ClanManager != null)
            {
                this._dataCenter.ClanManager.StopAllTopsInfoRequests();
            }
            DisposeClanInfoRequest();

            _defs = null;
            if (_group != null)
            {
                _group.Changed -= this.OnRegionChanged;
                _group = null;
            }
            _carousel?.Clear();
            _carousel = null;
        }

        public void Init(
            string clanId, string region, lanvetor.rambo.defData.ClanDef defs, List<lanvetor.rambo.clanData.ClanDataTopEntry> top, bool showRatingChanges, IDataCenter dataCenter, IGuiManager guiManager)
        {
            CancelRequestCallbackHandler();

            this._clanId = clanId;
            _defs = defs;
            _guiManager = guiManager;
            this._showRatingChanges = showRatingChanges;
            // Region "ZZ" is replaced with "N/A", which is used both in the button label and in
            // the regional request.
            _region = region == "ZZ" ? "N/A" : region;
            this._dataCenter = dataCenter;
            _regionalTopButton.SetText("top_regional_button".Localize(_region));

            // The group is built and subscribed once; a repeated Init reuses it.
            if (_group == null)
            {
                _group = new SelectableGroup();
                _group.Add(_globalTopButton, _regionalTopButton);
                _group.Changed += this.OnRegionChanged;
            }
            _group.Select(0);
            // A null argument is not the regional button, so this requests the global list.
            this.OnRegionChanged(null);
        }

        private void DisposeClanInfoRequest()
        {
            if (_clanInfoRequestClanId != null)
            {
                this._dataCenter.ClanManager.StopRequestClanInfo(_clanInfoRequestClanId);
                _clanInfoRequestClanId = null;
            }
        }

        private void CancelRequestCallbackHandler()
        {
            _getRequest?.Cancel();
            _getRequest = null;
        }

        private void OnRegionChanged(ISelectable topButton)
        {
            // Clearing and cancelling first keeps a late reply for the other tab from filling the
            // list.
            _scroller.Clear();
            CancelRequestCallbackHandler();
            _getRequest = this._dataCenter.ClanManager.GetClansTopInfo(
                topButton == _regionalTopButton ? _region : null, this.OnClansReceived);
        }

        private void OnClansReceived(List<lanvetor.rambo.clanData.ClanDataTopEntry> entries)
        {
            var list = new List<TopClanData>();
            for (int i = 0; i < entries.Count; i++)
            {
                // Rank is the 1-based position, so the first entry gets rank 1.
                list.Add(new TopClanData(entries[i], i + 1));
            }
            // A fresh carousel is built for every reply, replacing the previous one.
            _carousel = new Carousel<TopClanData>(_scroller, this);
            _carousel.Init(list);
            _carousel.ResetScroller();
        }

        private void OnClanClicked(lanvetor.rambo.clanData.ClanDataTopEntry clan)
        {
            CancelRequestCallbackHandler();
            this.DisposeClanInfoRequest();
            // The id is kept so Dispose or the next click can stop this request in the clan
            // manager.
            _clanInfoRequestClanId = clan.id;
            _getRequest = this._dataCenter.ClanManager
                .GetClanInfo(
                    _clanInfoRequestClanId, false,
                    info =>
                    {
                        // The request has finished, so its id is cleared before the result is
                        // shown.
                        this.DisposeClanInfoRequest();
                        this.OnClanInfoReceived(info.clanData);
                    });
        }

        private void OnClanInfoReceived(lanvetor.rambo.clanData.ClanDataBase clan)
        {
            // Null clan data is treated as a removed clan and shown as an error dialog.
            if (clan != null)
            {
                var dialog = _guiManager.ShowDialog<ClanInfoDialog>(true, true);
                // Closing the info dialog returns the player to the clans top.
                dialog.Init(clan, () =>
                {
                    dialog.Close();
                    TopDialog.ShowClansTop(this._guiManager);
                });
            }
            else
            {
                SimpleDialog dialog = _guiManager.ShowDialog<SimpleDialog>(true, false);
                dialog.InitOkDialog("error_title".Localize(), "clan_command_error_ClanRemoved".Localize(), "close_button".Localize(), false);
            }
        }
    }
}
