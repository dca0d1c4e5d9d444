/*
 * Supplies the perk type, current value and next-level increment of a clan laboratory perk pack.
 * The base PerkDetailsEntryFactory reads these through the overridden properties. Initialize must
 * be called with a tree id and a pack id before those properties are read. It looks up the pack
 * definition and the clan's grade index for that pack. No hint text is provided.
 */
using System.Linq;
using Elravan.Locale;
using Rambo.Extension;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using lanvetor.model;
using lanvetor.rambo.defData;
using UnityEngine;

namespace Rambo.Gui.Controllers.Elements
{
    public class LaboratoryPerkDetailsEntryFactory : PerkDetailsEntryFactory
    {
        #region Generated and not aligned accessors

        protected IDataCenter DataCenter { get; private set; }

        #endregion

        #region Fields

        private string _perkType;
        private float _perkValue;
        private float _nextLevelPerkValue;

        protected override string PerkType { get { return _perkType; } }
        protected override float PerkValue { get { return _perkValue; } }
        protected override float NextLevelPerkValue { get { return _nextLevelPerkValue; } }
        /// <summary>
        /// Returning null means this factory supplies no hint text.
        /// </summary>
        protected override LocalizedString HintText { get { return null; } }

        #endregion

        public LaboratoryPerkDetailsEntryFactory(ISharedLogic logic, IDataCenter dataCenter) : base(logic)
        {
            DataCenter = dataCenter;
        }

        public void Initialize(string treeId, string packId)
        {
            // Adding 1 turns the grade index into a grade count. For example, an index of 2 gives
            // grade 3.
            var grade = DataCenter.ClanManager.GetGradeIndex(treeId, packId) + 1;

            ClanPerksTreeDef def = Logic.Defs.clanPerksTrees[treeId];
            ClanPerksPackDef packDef = def.packs[packId];

            _perkType = packDef.perkEffectId;
            // The value grows linearly with the grade. For example, grade 3 with a gradeIncValue
            // of 0.05 gives 0.15. Max clamps any negative product to zero.
            _perkValue = Mathf.Max(0f, grade * (float)packDef.gradeIncValue);

            // The next-level value is the per-grade increment, not a total. It stays 0 when
            // GetNextGradeDef returns null.
            _nextLevelPerkValue = 0;
            ClanPerkGradeDef gradeDef = DataCenter.ClanManager.GetNextGradeDef(treeId, packId);
            if (gradeDef != null)
            {
                _nextLevelPerkValue = (float)packDef.gradeIncValue;
            }
        }

    }
}
