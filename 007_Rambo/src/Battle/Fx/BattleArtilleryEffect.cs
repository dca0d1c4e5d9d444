/*
 * Time-based effect that only supplies its base class the definition id "artillery".
 */
using UnityEngine;

namespace Rambo.Battle.Fx
{
    public class BattleArtilleryEffect : BattleTimeEffect
    {
        protected override string DefId {
            get { return "artillery"; }
        }
    }
}
