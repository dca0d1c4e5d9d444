/*
 * Base class for a clan member slot that builds a tooltip of action buttons for another player and
 * runs the chosen action through a confirmation dialog and a server command. Subclasses supply the
 * map id, user id and display name. Setters store fallback role and skip states, which are used
 * when the player is not found in the loaded clan; otherwise the live clan member record is read.
 * After a command completes, the parent's refresh callback runs. A failed removal may close the
 * parent dialog or reopen clan info.
 */
using System;
using System.Collections.Generic;
using Elravan.Common;
using Elravan.Locale;
using Elravan.Server;
using Rambo.Clan;
using Rambo.Clans.Data;
using Rambo.Gui.Data;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using lanvetor.rambo.clanData;
using lanvetor.rambo.defData;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using lanvetor.rambo.gameData;

namespace Rambo.Gui.Controllers.Clans
{
    public abstract class ClanTooltipElement : GuiController
    {
        /// <summary>
        /// Tint for the two skip-state toggle buttons.
        /// </summary>
        private static readonly Color Orange = new Color(1f, 0.5f, 0f);

        [SerializeField] private ButtonHelpTooltip _tooltip;
        [SerializeField] protected Image _slotImage;
        [SerializeField] protected SpritesMap _spritesMap;
        [SerializeField] protected ColorsMap _colorsMap;

        /// <summary>
        /// Parent callbacks set through SetCallBacks and dropped in OnDispose.
        /// </summary>
        private Action _updateParentContent;
        private Action _closeParentDialog;

        /// <summary>
        /// Fallback values from the setters, read only when the element's user is not in the loaded
        /// clan.
        /// </summary>
        private ClanMemberRole _userRole;
        private ClanMemberData.SkipWarsState _skipWarsState;

        private bool _skipHeadHunt;

        public abstract string GetMapId();

        public abstract string GetUserId();

        public abstract string GetName();

        protected string OwnUserId => _logic.Data.self.userId;

        #region ClanTooltipElement Life Time

	    /// <summary>
	    /// If the own user is missing from the member map, TryGetValue leaves user null and the
	    /// role is built from that.
	    /// </summary>
	    protected ClanMemberRole GetOwnUserRole()
        {
            _logic.Clan.members.TryGetValue(OwnUserId, out var user);
            return ClanMemberRole.Create(user);
        }

        protected void SetColorScheme(string userId)
        {
            // Picks the "self" colour only when the slot shows the local player.
            _slotImage.color = _logic.Data.self.userId == userId ? _colorsMap["self"] : _colorsMap["other"];
        }
        
        /// <summary>
        /// Returns false with a null out value when no clan is loaded or the element's user is not
        /// one of its members.
        /// </summary>
        protected bool IsOwnClanMember(out ClanMember OutUser)
        {
            if (_logic.Clan == null)
            {
                OutUser = null;
                return false;
            }
            
            _logic.Clan.members.TryGetValue(GetUserId(), out var clanMember);
            OutUser = clanMember;
            return clanMember != null;
        }
        
        /// <summary>
        /// Prefers the live member's role over the stored fallback.
        /// </summary>
        protected ClanMemberRole GetElementUserRole()
        {
            ClanMember user = null;
            if (IsOwnClanMember(out user))
            {
                return ClanMemberRole.Create(user);
            }
            return _userRole;
        }
        
        /// <summary>
        /// The live member's raw state string is parsed here, so the fallback applies only outside
        /// the loaded clan.
        /// </summary>
        protected ClanMemberData.SkipWarsState GetElementUserSkipWarsState()
        {
            ClanMember user = null;
            if (IsOwnClanMember(out user))
            {
                return ClanMemberData.ParseSkipWarsState(user.skipWarsState);
            }
            return _skipWarsState;
        }
        
        protected bool? GetElementUserSkipHeadHuntingState()
        {
            ClanMember user = null;
            if (IsOwnClanMember(out user))
            {
                return user.skipHeadhunting;
            }
            return _skipHeadHunt;
        }

        /// <summary>
        /// True only for an explicit false, meaning the user does not skip headhunting; a null
        /// state counts as disabled.
        /// </summary>
        private bool CheckHeadHuntEnabled()
        {
            var userParticipation = GetElementUserSkipHeadHuntingState();
            return userParticipation != null && userParticipation == false;
        }

        /// <summary>
        /// Both Participate and ParticipateNext count as taking part in wars.
        /// </summary>
        private bool CheckClanWarsEnabled()
        {
            var skipWarState = GetElementUserSkipWarsState();
            return skipWarState == ClanMemberData.SkipWarsState.Participate ||
                   skipWarState == ClanMemberData.SkipWarsState.ParticipateNext;
        }

        /// <summary>
        /// Registers this element and a new view model factory with the data center before the
        /// factory creates the view model.
        /// </summary>
        public virtual void SetEnvironment(IDataCenter dataCenter, IGuiManager guiManager, ISharedLogic sharedLogic)
        {
            dataCenter.ShareContainer(this);
            var viewModelFactory = new ViewModelFactory();
            dataCenter.ShareContainer(viewModelFactory);
            this.SetViewModel(viewModelFactory.CreateViewModel(typeof(GuiControllerViewModel)), true);
        }
        
        public void SetUserRole(ClanMemberRole userRole)
        {
            _userRole = userRole;
        }
        
        public void SetUserSkipWarsState(ClanMemberData.SkipWarsState skipWarsState)
        {
            _skipWarsState = skipWarsState;
        }
        
        public void SetUserSkipHeadHuntState(bool headHuntState)
        {
            _skipHeadHunt = headHuntState;
        }
        
        public void SetCallBacks(Action updateParentContentAction, Action closeParentDialogAction)
        {
            _updateParentContent = updateParentContentAction;
            _closeParentDialog = closeParentDialogAction;
        }

        /// <summary>
        /// Only another player's slot gets buttons, and the tooltip stays enabled only if at least
        /// one button was added. For example, a participating member gives CheckClanWarsEnabled
        /// true, so changeSkipWarsState is false and the "clan_button_warring" label is shown
        /// desaturated.
        /// </summary>
        protected void CreateButtons()
        {
            if (_tooltip == null)
                return;
            
            _tooltip.enabled = true;

            if (OwnUserId != GetUserId())
            {
                var tooltipButtons = new List<ButtonCallbackEntry>();

                // Visiting needs a map id, so players without one get no Visit button.
                if (!string.IsNullOrEmpty(GetMapId()))
                {
                    tooltipButtons.Add(new ButtonCallbackEntry(
                            "chat_button_visit".Localize(),
                            this.OnVisit));
                }

                if (this.IsOwnClanMember(out var clanMember))
                {
                    // Both skip toggles depend only on the viewer's permission, not on the
                    // target's role.
                    if (GetOwnUserRole().CanChangeSkipWarsState())
                    {
                        var changeSkipWarsState = !CheckClanWarsEnabled();
                        tooltipButtons.Add(new ButtonCallbackEntry(
                                (changeSkipWarsState
                                    ? "clan_button_not_warring"
                                    : "clan_button_warring").Localize(),
                                this.OnChangeSkipWarsState,
                            color: Orange,
                            desaturate: !changeSkipWarsState));

                        var changeHuntState = !CheckHeadHuntEnabled();
                        tooltipButtons.Add(new ButtonCallbackEntry(
                            (changeHuntState ? "clan_hh_button_not_warring" : "clan_hh_button_warring").Localize(),
                            this.OnChangeHuntState,
                            color: Orange,
                            desaturate: !changeHuntState));
                    }
                }

                if (this.IsOwnClanMember(out clanMember))
                {
                    // Removal is offered only when the viewer's role outranks the target's, as
                    // decided by CanRemove.
                    if (GetOwnUserRole().CanRemove(GetElementUserRole()))
                    {
                        tooltipButtons.Add(new ButtonCallbackEntry(
                            "clan_button_remove_member".Localize(),
                            this.OnRemove,
                            color: Color.red));
                    }
                }

                if (tooltipButtons.Count > 0)
                {
                    // The button list is captured and handed to the tooltip once it is created,
                    // cast to ClanMemberTooltip.
                    _tooltip.OnTooltipCreated += tooltip =>
                        (tooltip as ClanMemberTooltip).Init(GetName(), null, tooltipButtons);
                    return;    
                }
            }

            // Reached for the own slot or when no button applied.
            _tooltip.enabled = false;
        }

        /// <summary>
        /// Each action handler closes the tooltip first so the dialog it opens is not covered.
        /// </summary>
        private void OnChangeHuntState()
        {
            if (_tooltip != null)
            {
                _tooltip.Close();
            }

            DoTrySwitchHeadhuntingState();
        }

        private void DoTrySwitchHeadhuntingState()
        {
            // Changes are refused during the window just before a headhunting event starts.
            if (IsHeadhuntingInitialization())
            {
                _guiManager.ShowAlert("clan_headhunting_can_not_change_skip_state".Localize());
                return;
            }

            var headhunting = _dataCenter.HeadhuntingModel;
            // The requested state is the inverse of the model's current skip state for this user.
            var newSkipState = !_dataCenter.HeadhuntingModel.SkipHeadhuntingState(GetUserId());
            // Switching to skip is refused while the event is active and the user already takes
            // part in it.
            if (newSkipState && headhunting.IsActive(_logic.Clan) && headhunting.IsUserParticipateInEvent(GetUserId()))
            {
                _guiManager.ShowAlert("clan_hh_member_can_not_skip".Localize());
                return;
            }

            var dialog = _guiManager.ShowDialog<SimpleDialog>(true, false);
            // Suffix that picks both the confirmation and the result locale keys.
            var newStateMessage = newSkipState ? "Skip" : "Participate";
            Action yesCallback = () =>
            {
                // On Yes the command is sent, input is blocked until the task ends, and then the
                // parent refreshes and a warning is shown.
                var task = _logic.ServerCommands.ChangeClanHeadhuntingSkipState(GetUserId(), newSkipState);
                _guiManager.ShowTaskBlockingOverlay(task);
                task.Complete += processingTask =>
                {
                    OnMemberChanged(GetUserId(), null);
                    _guiManager.ShowWarning(("clan_hh_member_" + newStateMessage).Localize(GetName()));
                };
            };

            dialog.InitYesNoDialog(
                "attention".Localize(),
                ("clan_hh_member_will_" + newStateMessage).Localize(GetName()),
                "continue_button".Localize(),
                "cancel_button".Localize());
            dialog.OnYesCallback += yesCallback;
        }

        /// <summary>
        /// Returns true when now lies in [start − initializationDuration, start). For example, with
        /// start 1000 and duration 100, times 900 to 999 give true and 1000 gives false; an active
        /// event always gives false.
        /// </summary>
        private bool IsHeadhuntingInitialization()
        {
            if (_dataCenter.HeadhuntingModel.IsActive(_logic.Clan))
            {
                return false;
            }

            var headHuntingSettingsDef = _logic.Defs.headhunting;
            var activityStart = _dataCenter.HeadhuntingModel.Activity.StartTime;
            var now = _logic.TimeProvider.GetTime();
            return now >= activityStart - headHuntingSettingsDef.initializationDuration && now < activityStart;
        }

        private void OnChangeSkipWarsState()
        {
            if (_tooltip != null)
            {
                _tooltip.Close();
            }

            // The clan manager decides whether a change is allowed now; if not, nothing else
            // happens.
            if (this._dataCenter.ClanManager.CheckCanChangeSkipWarState())
            {
                DoTryChangeSkipWarsState();
            }
        }

        private void DoTryChangeSkipWarsState()
        {
            var dialog = _guiManager.ShowDialog<SimpleDialog>(true, false);
            // The next state is computed up front from clan, time and the current flag, and is
            // used only for the locale key suffixes.
            var nextSkipWarsState =
                ClanMemberData.GetNextSkipWarsState(
                    _logic.Clan, _logic.TimeProvider, GetUserId(), CheckClanWarsEnabled());
            // Locals captured so the callback uses these references when Yes is pressed.
            ISharedLogic sharedLogic = _logic;
            IGuiManager guiManager = _guiManager;
            Action yesCallback = () =>
            {
                // The current participation flag is read again at the time Yes is pressed.
                var task = sharedLogic.ServerCommands.ChangeMemberSkipClanWarsValue(
                    GetUserId(),
                    CheckClanWarsEnabled(),
                    sharedLogic.TimeProvider.GetTime());
                guiManager.ShowTaskBlockingOverlay(task);
                task.Complete += processingTask =>
                {
                    OnMemberChanged(GetUserId(), null);
                    guiManager.ShowWarning(("clan_war_member_" + nextSkipWarsState).Localize(GetName()));
                };
            };

            dialog.InitYesNoDialog("attention".Localize(), ("clan_war_member_will_" + nextSkipWarsState).Localize(GetName()), "continue_button".Localize(),
                "cancel_button".Localize());
            dialog.OnYesCallback += yesCallback;
        }

        private void OnVisit()
        {
            if (_tooltip != null)
            {
                _tooltip.Close();
            }

            GameStateManager.MapVisitPreview(GetMapId(), GetUserId());
        }

        private void OnRemove()
        {
            if (_tooltip != null)
            {
                _tooltip.Close();
            }

            // Unlike the skip toggles, removal shows no blocking overlay, and its errors go to
            // OnClanCommandError.
            Action yesCallback = () =>
            {
                var task = this._logic.ServerCommands.RemoveClanMember(GetUserId());
                task.Complete += processingTask=> { OnMemberChanged(GetUserId(), null); };
                task.Error += OnClanCommandError;
            };

            
            var dialog = this._guiManager.ShowDialog<SimpleDialog>(true, false);
            // When the target is in the current war, the dialog's buttons are reversed: Cancel is
            // on the Yes side and Continue on the No side, so removal is hooked to OnNoCallback.
            if (this._logic.Clan.war != null && this._logic.Clan.war.members.TryGetValue(GetUserId(), out var member))
            {
                dialog.InitYesNoDialog( "clan_remove_member_warring_title".Localize(), "clan_war_remove_member_warring_text".Localize(), "cancel_button".Localize(),
                    "continue_button".Localize());
                dialog.OnNoCallback += yesCallback;
            }
            else
            {
                dialog.InitYesNoDialog( "clan_remove_member_warring_title".Localize(), "clan_remove_member_warring_text".Localize(), "yes_button".Localize(),
                    "no_button".Localize());
                dialog.OnYesCallback += yesCallback;
            }
        }

        /// <summary>
        /// Only triggers the parent refresh, if one was set.
        /// </summary>
        private void OnMemberChanged(string userId, ClanMember member)
        {
            _updateParentContent?.Invoke();
        }

        /// <summary>
        /// The message "ClanRemoved" closes the parent dialog. The level, rating and member-limit
        /// messages reload clan info and open ClanInfoDialog on its member list. Any other message
        /// is ignored.
        /// </summary>
        private void OnClanCommandError(IProcessingTask task)
        {
            var result = task.Result.Message;
            if (result == "ClanRemoved")
            {
                _closeParentDialog?.Invoke();
            }
            else if (result == "MinLevel" || result == "MinRating" || result == "MaxMembers")
            {
                _dataCenter.ClanManager.GetClanInfo(_logic.Clan.id, false, info =>
                {
                    _guiManager.TryGet<ClanInfoDialog>(d =>
                    {
                        // Closing this info dialog returns the player to the clans top.
                        d.Init(info.clanData, () =>
                        {
                            d.Close();
                            TopDialog.ShowClansTop(this._guiManager);
                        });
                        d.OnMembersClicked();
                    });
                }, true);
            }
        }

        #endregion ClanTooltipElement Life Time

        /// <summary>
        /// Drops the parent delegates so this disposed element no longer calls into its parent.
        /// </summary>
        protected override void OnDispose()
        {
            base.OnDispose();

            _updateParentContent = null;
            _closeParentDialog = null;
        }
    }
}
