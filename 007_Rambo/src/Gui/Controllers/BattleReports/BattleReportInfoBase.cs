/*
 * Holds the state shared by battle report panels and fits a panel on screen. Init stores the
 * dependencies, asks the subclass for the posting flags, builds the posting provider and registers
 * the panel with the touch-outside handler, which OnDestroy reverses. FitToScreen decides whether
 * content must move and hands the amount to overridable shift methods.
 */
using UnityEngine;
using lanvetor.rambo.battleReport;
using Rambo.SharedLogic;
using Rambo.Services.ViewServices;
using Rambo.Services.ModelServices;
using Rambo.Views.Behaviours;

namespace Rambo.Gui.Controllers.BattleReports
{
    public abstract class BattleReportInfoBase : MonoBehaviour
    {
        [SerializeField] protected GameObject _content;
        protected IGuiManager _guiManager;
        protected BattleReport _battleReport;
        protected ISharedLogic _sharedLogic;
        protected IDataCenter _dataCenter;
        protected TouchOutsideHandler _touchOutsideHandler;
        protected BattleReportCell.CreateInfoMode _mode;

        protected BattleReportPosting _postingProvider;

        /// <summary>
        /// Called inside Init after the fields are set, so an override can read the report and
        /// shared logic.
        /// </summary>
        protected abstract void InitBattleReportPosting(out bool isNpc, out bool isAttack, out bool isRevenge, out bool isMine);

        protected virtual void OnDestroy()
        {
            _touchOutsideHandler.RemoveHost(gameObject);
        }

        public virtual void Init(IGuiManager guiManager, BattleReport battleReport, ISharedLogic sharedLogic, IDataCenter dataCenter, TouchOutsideHandler touchOutsideHandler, BattleReportCell.CreateInfoMode mode)
        {
            _guiManager = guiManager;
            _sharedLogic = sharedLogic;
            _battleReport = battleReport;
            _dataCenter = dataCenter;
            _touchOutsideHandler = touchOutsideHandler;
            _mode = mode;
            bool isNpc;
            bool isAttack;
            bool isRevenge;
            bool isMine;
            InitBattleReportPosting(out isNpc, out isAttack, out isRevenge, out isMine);
            _postingProvider = new BattleReportPosting(_sharedLogic, _battleReport, isNpc, isAttack, isRevenge, isMine);

            _touchOutsideHandler.AddHost(gameObject);
        }

        protected void TryPost()
        {
            if (_postingProvider != null)
                _postingProvider.TryPost(_guiManager);
        }

        /// <summary>
        /// offset is the panel's y minus half its height; with y 300 and height 200, offset is 200,
        /// and a parent height of 350 gives a residue of 350 - (200 + 200) = -50, so the content
        /// shifts down by 50.
        /// </summary>
        public void FitToScreen()
        {
            RectTransform thisTransform = (RectTransform)transform;
            RectTransform content = (RectTransform)_content.transform;
            RectTransform parent = (RectTransform)thisTransform.parent;
            float offset =  thisTransform.anchoredPosition.y - thisTransform.sizeDelta.y / 2;
            if (offset > 0)
            {
                float offsetResidue = parent.rect.height - (thisTransform.sizeDelta.y + offset);
                if (offsetResidue < 0)
                {
                    ShiftContentDown(thisTransform, content, offsetResidue);
                }
            }
            else
            {
                ShiftContentUp(thisTransform, content, offset);
            }
        }

        protected virtual void ShiftContentDown(RectTransform thisTransform, RectTransform contentTransform, float delta)
        {
            // delta is negative here, so adding it lowers the content.
            contentTransform.anchoredPosition = contentTransform.anchoredPosition + new Vector2(0, delta);
        }

        protected virtual void ShiftContentUp(RectTransform thisTransform, RectTransform contentTransform, float delta)
        {
            // delta is zero or negative, so subtracting it raises the content by its size.
            contentTransform.anchoredPosition = contentTransform.anchoredPosition + new Vector2(0, -delta);
        }
    }
}
