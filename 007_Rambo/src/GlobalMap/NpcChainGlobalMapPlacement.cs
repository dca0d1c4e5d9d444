/*
 * Gives access to the placement container and its grid cell children.
 */
using Rambo.Utils;
using Rambo.Views.Behaviours;
using UnityEngine;

namespace Rambo.GlobalMap
{
    public class NpcChainGlobalMapPlacement : GlobalMapItemPlacement
    {
        public  Transform GetContainer()
        {
            return _container;
        }

        public Transform GetCellTransform(int x, int y)
        {
            // For example, (3, 5) looks up a direct child named "Cell (3, 5)"; the result is null
            // when no such child exists.
            var name = "Cell (" + x + ", " + y + ")";
            return _container.Find(name);
        }
    }
}
