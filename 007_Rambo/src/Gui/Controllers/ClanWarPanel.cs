using System;
using System.Collections;
using System.Linq;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using Rambo.Utils;
using lanvetor.rambo.clanData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    /// <summary>
    /// The war screen's panel of the running clan war: both clans with the damage their members
    /// have dealt, the time left of the war, the player's attacks left, and a button that takes the
    /// player to the own carrier. The war screen rebuilds it when the war stage changes and
    /// refreshes the attack counter when the top of the GUI changes.
    /// </summary>
    public class ClanWarPanel : MonoBehaviour, IDisposable
    {
        [SerializeField] private Text _ownClanName;
        [SerializeField] private Text _ownClanDamage;
        [SerializeField] private Text _enemyClanName;
        [SerializeField] private Text _enemyClanDamage;
        [SerializeField] private Text _timeLeft;
        [SerializeField] private Text _attacksLeft;
        [SerializeField] private Button _gotoButton;

        private ISharedLogic _logic;
        private IDataCenter _dataCenter;
        private IEnumerator _timer;

        public event Action GotoClick;

        public void Init(ClanDataBase ownClan, ClanDataBase enemyClan, ISharedLogic logic, IDataCenter dataCenter,
            IGuiManager guiManager)
        {
            _logic = logic;
            _dataCenter = dataCenter;

            _ownClanName.text = ownClan.name;
            _ownClanDamage.text = Formatter.SplitNumber(GetWarDamage(ownClan));
            _enemyClanName.text = enemyClan.name;
            _enemyClanDamage.text = Formatter.SplitNumber(GetWarDamage(enemyClan));

            _gotoButton.onClick.RemoveListener(OnGotoClicked);
            _gotoButton.onClick.AddListener(OnGotoClicked);

            this.StopBehaviourTimer(ref _timer);
            _timer = this.StartBehaviourTimer(1, true, UpdateTimeLeft);
            UpdateTimeLeft();

            UpdateAttackCounter();
        }

        public void UpdateAttackCounter()
        {
            if (_logic == null || _logic.Clan == null || _logic.Clan.war == null)
                return;

            _attacksLeft.text = _dataCenter.ClanManager.GetRemainingAttacks(_logic.Data.self.userId).ToString();
        }

        public void Dispose()
        {
            this.StopBehaviourTimer(ref _timer);
            _gotoButton.onClick.RemoveListener(OnGotoClicked);
            GotoClick = null;
        }

        private static long GetWarDamage(ClanDataBase clan)
        {
            if (clan == null || clan.war == null || clan.war.members == null)
                return 0;

            return clan.war.members.Sum(member => (long)member.Value.warDamage);
        }

        private void UpdateTimeLeft()
        {
            _timeLeft.text = _dataCenter.ClanManager.GetWarEndTimeLeft().MsToFormatedString();
        }

        private void OnGotoClicked()
        {
            if (GotoClick != null)
                GotoClick();
        }
    }
}
