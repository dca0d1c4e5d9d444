/*
 * Shows another player's base in the shared preview screen, hiding the attack button, units header
 * and unit list, and showing a tops button. The view model builds the header from the owner's
 * player data. When that name is empty, it falls back to the friends-top entry whose user id
 * matches the map owner. The view binds two getter-less properties whose setters open the top
 * dialog or configure the home button. Reinit replays Init with the stored map id and back type.
 */
using JetBrains.Annotations;
using System;
using System.Linq;
using Rambo.Gui.Controllers.NpcChain;
using Rambo.Models;
using Rambo.Social;
using Rambo.Utils.GuiEffect;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace Rambo.Gui.Controllers.PreviewScreens
{
    [Resource("Gui/Preview/ScreenPreview")]
    public class ScreenForeignPreview : ScreenPreview<ScreenForeignPreviewViewModel>
    {
        [SerializeField, UsedImplicitly]
        private Button _topsButton;

        /// <summary>
        /// Its getter throws, so this property is only written, by the binding in PrepareBindings;
        /// only a true value opens the top dialog at position 0.
        /// </summary>
        private bool TournamentChecked
        {
            get { throw new NotSupportedException(); }
            set
            {
                if (value)
                {
                    GuiManager.ShowDialog<TopDialog>().Init(0);
                }
            }
        }
        private BackButtonType BackType
        {
            get { throw new NotSupportedException(); }
            set
            {
                _homeButton.Init(value);
            }
        }

        protected override void Start()
        {
            base.Start();

            _unitsHeader.gameObject.SetActive(false);
            _attackButton.gameObject.SetActive(false);
            _unitsContainer.gameObject.SetActive(false);
            _topsButton.gameObject.SetActive(true);
            // Clicking asks the view model to check the tournament end; its callback sets
            // TournamentChecked to true, which opens TopDialog through the binding above.
            _topsButton.onClick.AddListener(ViewModel.CheckTournamentEnd);
        }

        protected override void StartAttack()
        {
            ViewModel.TryAttack();
        }

        protected override void PrepareBindings()
        {
            base.PrepareBindings();

            Bind(() => TournamentChecked, vm => vm.TournamentChecked);
            Bind(() => BackType, vm => vm.BackType);
        }
    }

    public class ScreenForeignPreviewViewModel : ScreenPreviewViewModel
    {
        public ScreenForeignPreviewViewModel(IViewModelFactory factory) : base(factory) { }

        public bool TournamentChecked { get; private set; }

        public void Init(string id, BackButtonType type)
        {
            CanRefreshBindings = true;
            _mapId = id;
            BackType = type;

            var name = Logic.Data.owner.player.name;
            // Fallback: if the list or the matching entry is missing, name stays null or empty and
            // is passed on as is.
            if (String.IsNullOrEmpty(name))
            {
                var info = Use<IPlayerInfoManager>().GetFriendsTop();
                if (info != null)
                {
                    var data = info.FirstOrDefault(data1 => data1.UserId == Logic.Data.map.owner);
                    if (data != null)
                    {
                        name = data.Name;
                    }
                }
            }

            // Level is derived from experience, with a null exp treated as 0.
            Init(name, Logic.Queries.GetLevel(Logic.Data.owner.player.exp ?? 0), Logic.Data.owner.player.rating, null);
            PropertyChanged(() => BackType);
        }

        /// <summary>
        /// A foreign base is only viewed, its attack button stays hidden, so TryAttack throws.
        /// </summary>
        public override void TryAttack()
        {
            throw new InvalidOperationException("Can't attack foreign base");
        }

        public void CheckTournamentEnd()
        {
            // The callback raises TournamentChecked through ChangeProperty so the bound view
            // reacts.
            DataCenter.Tournament.CheckTournamentEnd(() => ChangeProperty(() => TournamentChecked, true));
        }

        public override void Reinit()
        {
            Init(_mapId, BackType);
        }
    }
}
