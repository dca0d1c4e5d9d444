using System;
using Rambo.Clans.Data;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;

namespace Rambo.Gui.Controllers.ClanBankDialog
{
    /// <summary>
    /// Clan Member Factory
    /// </summary>
    /// <seealso cref="Rambo.Gui.ICarouselFactory{Rambo.Clans.Data.ClanBankTopMemberData}" />
    public class ClanBankTopMemberFactory : ICarouselFactory<ClanBankTopMemberData>
    {
        /// <summary>
        ///  action to be performed to update the parent dialog
        /// </summary>
        private Action _updateParentContent;
        /// <summary>
        /// The prefab
        /// </summary>
        private readonly ClanBankTopElement _prefab;

        private string _observerId;
        private IGuiManager _guiManager;
        private ISharedLogic _logic;
        private IDataCenter _dataCenter;

        /// <summary>
        /// Initializes a new instance of the <see cref="ClanBankTopMemberFactory" /> class.
        /// </summary>
        /// <param name="prefab">The prefab.</param>
        /// <param name="guiManager">The gui manager.</param>
        /// <param name="sharedLogic">The shared logic.</param>
        /// <param name="dataCenter">The data center.</param>
        /// <param name="updateParentCallback">Callback to perfrom to update the parent active content</param>
        public ClanBankTopMemberFactory(ClanBankTopElement prefab, IGuiManager guiManager, ISharedLogic sharedLogic, IDataCenter dataCenter, Action updateParentCallback)
        {
            _prefab = prefab;
            _guiManager = guiManager;
            _logic = sharedLogic;
            _dataCenter = dataCenter;
            _updateParentContent = updateParentCallback;
        }

        /// <summary>
        /// Creates the specified parent.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <returns></returns>
        public ICarouselItem<ClanBankTopMemberData> Create(UnityEngine.RectTransform parent)
        {
            // The item is parented to the carousel container without keeping its world position.
            var item = _prefab.gameObject.InstantiateInParent<ClanBankTopElement>(parent, false);
            item.SetEnvironment(_dataCenter, _guiManager, _logic);
            item.SetCallBacks(_updateParentContent, CloseParentDialog);
            return item;
        }

        /// <summary>
        /// Closes the parent dialog.
        /// </summary>
        private void CloseParentDialog()
        {
            // Closes the bank dialog only if the GUI manager currently holds one.
            _guiManager.TryGet<ClanBankDialog>(d =>
            {
                d.Close();
            });
        }

        /// <summary>
        /// Updates the parent content.
        /// </summary>
        private void UpdateParentContent()
        {
            // Asks an open bank dialog, if any, to refresh its active content.
            _guiManager.TryGet<ClanBankDialog>(d =>
            {
                d.UpdateActiveContent();
            });
        }
    }
}
