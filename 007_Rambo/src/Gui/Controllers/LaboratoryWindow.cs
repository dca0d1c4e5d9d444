using System.Collections.Generic;
using Rambo.Gui.Controllers.Elements;
using UnityEngine;

namespace Rambo.Gui.Controllers
{
    /// <summary>
    /// The clan laboratory (opened from the clan club's research button): one perk per pack of
    /// each perk tree, showing the grades researched out of the pack's grades. While a grade is
    /// being researched its perk counts down and the others are greyed and take no clicks; a click
    /// on a pack with a grade left starts the research of its next grade.
    /// </summary>
    [Resource("Gui/Clans/Laboratory/LaboratoryWindow")]
    public class LaboratoryWindow : GuiController
    {
        [SerializeField]
        private LaboratoryPerk _perkPrefab;

        [SerializeField]
        private RectTransform _perksContainer;

        private readonly List<LaboratoryPerk> _perks = new List<LaboratoryPerk>();

        public void Init()
        {
            Clear();

            var research = _logic.Clan != null ? _logic.Clan.perkGradeResearch : null;
            foreach (var tree in _dataCenter.Defs.clanPerksTrees)
            {
                foreach (var pack in tree.Value.packs)
                {
                    var treeId = tree.Key;
                    var packId = pack.Key;
                    var perk = _perkPrefab.gameObject.InstantiateInParent<LaboratoryPerk>(_perksContainer, false);
                    _perks.Add(perk);

                    perk.Init(pack.Value.title, pack.Value.icon, pack.Value.grades.Length,
                        () => OnPerkClicked(treeId, packId));
                    perk.SetCount(_dataCenter.ClanManager.GetGradeIndex(treeId, packId) + 1);

                    if (research == null)
                    {
                        perk.SetEnabled(true);
                    }
                    else if (research.treeId == treeId && research.packId == packId)
                    {
                        perk.SetEnabled(true);
                        perk.SetTimer(_dataCenter.ClanManager.GetPerkResearchTimeLeft);
                    }
                    else
                    {
                        perk.SetEnabled(false);
                    }
                }
            }
        }

        private void OnPerkClicked(string treeId, string packId)
        {
            // One research at a time, and none past a pack's last grade.
            if (_logic.Clan == null || _logic.Clan.perkGradeResearch != null)
                return;
            if (_dataCenter.ClanManager.GetNextGradeDef(treeId, packId) == null)
                return;

            _dataCenter.ClanManager.ResearchPerkPackNextGrade(treeId, packId, Init);
        }

        private void Clear()
        {
            foreach (var perk in _perks)
            {
                if (perk != null)
                {
                    perk.StopTimer();
                    Destroy(perk.gameObject);
                }
            }

            _perks.Clear();
        }

        protected override void OnClose()
        {
            Clear();
            base.OnClose();
        }
    }
}
