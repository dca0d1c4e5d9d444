/*
 * Map view for an NPC enemy that takes the enemy map id from the model's NpcMapId and throws if it
 * is empty.
 */
using System;

namespace Rambo.GlobalMap
{
    public class NpcView : EnemyView
    {
        protected override string EnemyMapId
        {
            get
            {
                if (!string.IsNullOrEmpty(_model.NpcMapId))
                {
                    return _model.NpcMapId;
                }

                throw new Exception("no id to switch");
            }
        }
    }
}
