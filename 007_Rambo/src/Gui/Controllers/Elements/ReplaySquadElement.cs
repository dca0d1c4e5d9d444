/*
 * Squad preview for replays. Init reads the squad and the definitions to find the hero and unit
 * icons, the level and the stars, then passes them to the base Init. Update polls the squad every
 * frame, redraws the alive count when the dead total changes, and greys the element out once all
 * are dead. Its SetUnitsCount sets only the count label and leaves the empty-units text as the
 * base Init set it.
 */
using Rambo.SharedLogic;
using Rambo.Utils.GuiEffect;
using evtedor.battle;
using UnityEngine;
using UnityEngine.UI;
using Elravan.Locale;

namespace Rambo.Gui.Controllers.Elements
{
    public class ReplaySquadElement : PreviewSquadElement
    {
        [SerializeField] private GameObject _levelBlock;
        [SerializeField] private Text _levelField;
        [SerializeField] private HeroStarsProgressBar _stars;
        [SerializeField] private Image _rarity;
        [SerializeField] private SpritesMap _spritesMap;

        private Squad _squad;
        private int _prevDeadCount;

        public void Init(ISharedLogic logic, Squad squad)
        {
            _squad = squad;
            _levelBlock.SetActive(squad.hero != null);

            string unitId = null;
            // A replay-specific icon wins; otherwise the unit definition's small icon is used. An
            // unknown def id leaves no unit icon, which the base treats as no chosen units.
            if (squad.unitsDef != null && logic.Defs.units.ContainsKey(squad.unitsDef.defId))
                unitId = squad.unitsDef.replayIconId ?? logic.Defs.units[squad.unitsDef.defId].smallIcon;

            string heroId = null;
            if (squad.hero != null)
            {
                const float heroStarScale = 18;

                Vector2 starSize = new Vector2(heroStarScale, heroStarScale);

                var heroDef = logic.Defs.heroes[squad.hero.def];
                heroId = heroDef.smallIcon;
                // Shows the stored level plus one, e.g. a stored level of 4 appears as 5.
                _levelField.text = "battle_report_info_level".Localize() + " " + (squad.hero.level + 1);
                _stars.Init(squad.hero.fusion, TextAnchor.MiddleRight, starSize);
            }

            // The hero is never passed as on cooldown and no health is given, so the health bar
            // stays hidden.
            Init(heroId, unitId, squad.unitsCount, false, squad.containSpawnUnits());
        }


        private void Update()
        {
            if (_squad == null)
                return;

            // The change trigger adds deadCount and extraDeadUnitsCount, while the shown count
            // subtracts deadUnitsCount.
            var deadCount = _squad.deadCount + _squad.extraDeadUnitsCount;

            if (_prevDeadCount != deadCount)
            {
                SetUnitsCount(_squad.unitsCount - _squad.deadUnitsCount);

                if (_squad.allDead)
                {
                    _coundField.gameObject.SetActive(false);
                    gameObject.Desaturate(this);
                }

                _prevDeadCount = deadCount;
            }
        }

        protected override void SetUnitsCount(int count)
        {
            SetCountField(count);
        }

        protected override void OnDestroy()
        {
            _squad = null;
            base.OnDestroy();
        }
    }
}
