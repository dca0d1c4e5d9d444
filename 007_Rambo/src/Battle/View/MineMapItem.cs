/*
 * Plays the set-target sound and does nothing else with the target.
 */
using Elravan.Audio;

namespace Rambo.Battle.View
{
    public class MineMapItem : MapItem
    {
        public override void SetTarget(UnityEngine.Transform target)
        {
            AudioData.Play(AudioLibrary.BattleSetTarget);
        }
    }
}
