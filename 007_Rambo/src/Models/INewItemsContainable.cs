/*
 * Lists the items new at the next level, plus a state-view flag.
 */
using System.Collections.Generic;
using Rambo.Gui.Data;

namespace Rambo.Models {
    public interface INewItemsContainable {
        List<NextLevelItemEntry> GetNewLevelItems();
        bool UseStateView { get; }
    }
}
