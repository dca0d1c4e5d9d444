using System;
using Rambo.Clans;
using Rambo.Utils;
using lanvetor.rambo.clanData;
using lanvetor.rambo.defData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Clans
{
    /// <summary>
    /// The head of a clan's member list: logo, name, level, rating, members, description and
    /// announcement, with the button to the clan's carrier when there is one to go to.
    /// </summary>
    public class ClanInfoElement : MonoBehaviour
    {
        [SerializeField] private ClanLogoRenderer _logoRenderer;
        [SerializeField] private Text _nameText;
        [SerializeField] private Text _levelText;
        [SerializeField] private Text _ratingText;
        [SerializeField] private Text _membersText;
        [SerializeField] private Text _descriptionText;
        [SerializeField] private Text _announcementText;
        [SerializeField] private Button _button;

        private Action _buttonCallback;

        /// <summary>
        /// getLevel turns the clan's experience into its level (from 0).
        /// </summary>
        public void Init(ClanDataBase clan, ClanDef clanDef, Func<int, int> getLevel)
        {
            _logoRenderer.Init((ClanLogo) clan.logo, clanDef);
            _nameText.text = clan.name;
            _levelText.text = (getLevel(clan.exp) + 1).ToString();
            _ratingText.text = Formatter.SplitNumber(clan.rating);
            _membersText.text = clan.members.Count.ToString();
            _descriptionText.text = clan.description;
            _announcementText.text = clan.announcement ?? string.Empty;
        }

        /// <summary>
        /// A null callback hides the button.
        /// </summary>
        public void SetButtonCallback(Action callback)
        {
            _buttonCallback = callback;
            _button.gameObject.SetActive(callback != null);
        }

        public void OnButtonClicked()
        {
            if (_buttonCallback != null)
                _buttonCallback();
        }

        public void DisposeClanLogo()
        {
            _logoRenderer.Dispose();
        }
    }
}
