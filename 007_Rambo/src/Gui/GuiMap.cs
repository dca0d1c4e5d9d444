/*
 * Maps each GUI controller type to the prefab path used to show it, through one static dictionary
 * shared by all instances, plus a fixed path for the modal prefab. The class only returns strings
 * and does no loading itself. Lookup uses the exact runtime Type, so a controller needs its own
 * entry to be found.
 */
using System;
using System.Collections.Generic;
using Elravan.Gui;

namespace Rambo.Gui
{
    public class GuiMap : IGuiMap
    {
        /// <summary>
        /// Keys are controller types and values are prefab paths, relative to one root and without
        /// an extension. Several types can share one prefab: all five preview screens use
        /// "Gui/Preview/ScreenPreview", so one prefab serves different controllers. Two upgrade
        /// dialog types in different namespaces have separate entries with their own paths. To add
        /// a new controller, add its type and path here; a missing entry makes GetPrefabName return
        /// null rather than throw.
        /// </summary>
        private static readonly Dictionary<Type, string> _guiMap = new Dictionary<Type, string>
        {
            {typeof(Controllers.AchievementsDialog), "Gui/AchievementsDialog"},
            {typeof(Controllers.ScreenLoading), "Gui/ScreenLoading"},
            {typeof(Controllers.ScreenMain), "Gui/ScreenMain"},
            {typeof(Controllers.ScreenLocal), "Gui/ScreenLocal"},
            {typeof(Controllers.ScreenGlobal), "Gui/ScreenGlobal"},
            {typeof(Controllers.ScreenBattle), "Gui/Battle/ScreenBattle"},
            {typeof(Controllers.PreviewScreens.ScreenCellPreview), "Gui/Preview/ScreenPreview"},
            {typeof(Controllers.PreviewScreens.ScreenRevengePreview), "Gui/Preview/ScreenPreview"},
            {typeof(Controllers.PreviewScreens.ScreenForeignPreview), "Gui/Preview/ScreenPreview"},
            {typeof(Controllers.PreviewScreens.ScreenClanPreview), "Gui/Preview/ScreenPreview"},
            {typeof(Controllers.PreviewScreens.ScreenClanWarFirstPeriodPreview), "Gui/Preview/ScreenPreview"},
            {typeof(Controllers.ScreenMine), "Gui/ScreenMine"},
            {typeof(Controllers.ScreenCarrierMain), "Gui/Clans/ScreenCarrierMain"},
            {typeof(Controllers.ScreenCarrier), "Gui/Clans/ScreenCarrier"},
            {typeof(Controllers.ScreenPlayerMarket), "Gui/Market/ScreenPlayerMarket"},
            {typeof(Controllers.ScreenClanMarket), "Gui/Market/ScreenClanMarket"},
            {typeof(Controllers.TopDialog), "Gui/Tops/TopDialog"},
            {typeof(Controllers.Heroes.Select.ScreenHeroSelect), "Gui/ScreenHeroSelect"},
            {typeof(Controllers.ChestInfo.ChestInfoDialog), "Gui/ChestInfoDialog"},
            {typeof(Controllers.UnitSelectDialog), "Gui/UnitSelectDialog/UnitSelectDialog"},
            {typeof(Controllers.SimpleDialog), "Gui/SimpleDialog"},
            {typeof(Controllers.BattleEndDialog), "Gui/BattleEndDialog"},
            {typeof(Controllers.InfoDialog), "Gui/InfoDialog"},
            {typeof(Controllers.InfoHeroDialog), "Gui/InfoHeroDialog"},
            {typeof(Controllers.Upgrade.UpgradeDialog), "Gui/UpgradeDialog"},
            {typeof(Controllers.ScreenMessage), "Gui/ScreenMessage"},
            {typeof(BlockingOverlay), "Gui/BlockingOverlay"},
            {typeof(Controllers.TrainingDialog), "Gui/TrainingDialog"},
            {typeof(Controllers.BoostHeroDialog), "Gui/Heroes/BoostHeroDialog"},
            {typeof(Controllers.ResearchDialog), "Gui/UnitUpgradeDialog/ResearchDialog"},
            {typeof(Controllers.ResearchItemInfoDialog), "Gui/UnitUpgradeDialog/ResearchItemInfoDialog"},
            {typeof(Controllers.ResearchItemUpgradeDialog), "Gui/UnitUpgradeDialog/ResearchItemUpgradeDialog"},
            {typeof(Controllers.StrengthenSquadsDialogView), "Gui/StrengthenSquadsDialog"},
            {typeof(Controllers.ScreenReplay), "Gui/Replay/ScreenReplay"},
            {typeof(Controllers.Elements.UiEffectModal), "Gui/UiEffectModal"},
            {typeof(Controllers.ChooseProgressDialog), "Gui/ChooseProgressDialog"},
            {typeof(Controllers.OfferDialog), "Gui/OfferDialog"},
            {typeof(Controllers.OptionsDialog), "Gui/OptionsDialog"},
            {typeof(Controllers.Inbox.InboxWindow), "Gui/InboxWindow/InboxWindow"},
            {typeof(Controllers.InviteInfoDialog), "Gui/InviteInfoDialog"},
            {typeof(Controllers.InviteListDialog), "Gui/InviteListDialog"},
            {typeof(Controllers.InviteRewardsDialog), "Gui/InviteRewardsDialog"},
            {typeof(Controllers.NameDialog), "Gui/NameDialog"},
            {typeof(Controllers.RatingDialog), "Gui/RatingDialog"},
            {typeof(Controllers.VideoOfferDialog), "Gui/VideoOfferDialog"},
            {typeof(Controllers.Clans.ClanDialog), "Gui/Clans/ClanDialog"},
            {typeof(Controllers.Clans.ClanInfoDialog), "Gui/Clans/ClanInfoDialog"},
            {typeof(Controllers.Clans.ClanLogoDialog), "Gui/Clans/ClanLogoDialog"},
            {typeof(Controllers.Chat.ChatWindow), "Gui/Chat/ChatWindow"},
            {typeof(Controllers.TournamentLeaguesDialog), "Gui/Tops/TournamentLeaguesDialog"},
            {typeof(Controllers.SelectClanMemberWindow), "Gui/SelectClanMemberWindow"},
            {typeof(Controllers.Clans.RestoreCarrierDialog), "Gui/Clans/RestoreCarrierDialog"},
            {typeof(Controllers.ClanBankDialog.ClanBankDialog), "Gui/Clans/ClanBankDialog"},
            {typeof(Controllers.ScreenWar), "Gui/ClanWar/ScreenWar"},
            {typeof(Controllers.LaboratoryWindow), "Gui/Clans/Laboratory/LaboratoryWindow"},
            {typeof(Controllers.LaboratoryPerkWindow), "Gui/Clans/Laboratory/LaboratoryPerkWindow"},
            {typeof(Controllers.Clans.DeployTransportDialog), "Gui/Clans/DeployTransportDialog"},
            {typeof(Controllers.ClanWarUnitsDialog), "Gui/ClanWar/ClanWarUnitsDialog"},
            {typeof(Controllers.Clans.ClanUpgradeDialog), "Gui/Clans/UpgradeDialog"},
            {typeof(Controllers.HeroRemovedDialog), "Gui/Heroes/HeroRemovedDialog"},
            {typeof(Controllers.Clans.WarHelpDialog), "Gui/ClanWar/WarHelpDialog"},
            {typeof(Controllers.Clans.WarTopDialog), "Gui/ClanWar/WarTopDialog"},
            {typeof(Controllers.ClanWarEndWindow), "Gui/Clans/ClanWarEndWindow"},
            {typeof(Controllers.ScreenContracts), "Gui/ScreenContracts"},
            {typeof(Controllers.SellConsumableDialog), "Gui/Heroes/SellConsumablesDialog"},
            {typeof(Controllers.BlackMarketDialog), "Gui/BlackMarket/BlackMarketDialog"},
            {typeof(TestAdDialog), "Gui/TestAdDialog"},
            {typeof(Controllers.WorkshopDialog), "Gui/WorkshopDialog"},
            {typeof(Controllers.AmmoFactoryDialog), "Gui/AmmoFactoryDialog"},
            {typeof(Controllers.Clans.WarAttackCounterDialog), "Gui/ClanWar/WarAttackCounterDialog"},
            {typeof(Controllers.NotificationsDialog), "Gui/NotificationsDialog"},
            {typeof(Controllers.TournamentRewardsDialog), "Gui/Tops/TournamentRewardsDialog"},
            {typeof(Controllers.MapLayouts.MapLayoutsDialog), "Gui/MapLayoutsDialog"},
            {typeof(Controllers.GemReceivedDialog), "Gui/GemReceivedDialog"},
        };

        /// <summary>
        /// Holds no per-instance state; the map is static.
        /// </summary>
        public GuiMap()
        {
        }

        /// <summary>
        /// Forwards to the Type overload, so both give the same result for the same controller
        /// type.
        /// </summary>
        public string GetPrefabName<T>() where T : IGuiView
        {
            return GetPrefabName(typeof(T));
        }

        /// <summary>
        /// Matches the exact Type only; an entry for a base type does not cover its subclasses.
        /// </summary>
        public string GetPrefabName(Type guiType)
        {
            if (_guiMap == null)
            {
                throw new Exception("Override GuiMap property with a valid GUI map value");
            }

            string prefabName;
            // The TryGetValue result is ignored. For an unmapped type prefabName keeps its
            // default, so the method returns null and the caller must handle that.
            _guiMap.TryGetValue(guiType, out prefabName);
            return prefabName;
        }

        /// <summary>
        /// The same path is returned on every call, whatever controller is being shown.
        /// </summary>
        public string GetModalPrefabName()
        {
            return "Gui/Modal";
        }
    }
}
