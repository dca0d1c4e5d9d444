/*
 * Declares creation of an item view under a parent GameObject from its model.
 */
using Rambo.Models;

using Elravan.Common;

using UnityEngine;

namespace Rambo.Views.Common
{
    public interface IMapItemViewFactory
    {
        IMapItemView Create(GameObject parent, IMapItemModel model);
    }
}
