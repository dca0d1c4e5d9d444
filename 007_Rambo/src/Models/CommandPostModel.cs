/*
 * Map item model for the command post, which is treated as outside the map and always uses its
 * state view. It also builds the list of abilities unlocked across its levels, marking each one as
 * already available, next to unlock or still locked relative to the current level.
 */
using Elravan.Locale;
using System.Collections.Generic;
using Rambo.Common;
using Rambo.Gui.Data;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using lanvetor.rambo.defData;
using Elravan.Common;

namespace Rambo.Models
{
    public class CommandPostModel : MapItemModel<CommandPostDef, CommandPostLevelDef>, INewItemsContainable
    {
        public CommandPostModel(
              lanvetor.rambo.gameData.MapItem item
            , CommandPostDef def
            , ISharedLogic sharedLogic
            , ITickScheduler tickScheduler
            , ObstaclesController obstaclesController
            , IDataCenter dataCenter
            ) 
            : base(item, def, sharedLogic, tickScheduler, obstaclesController, dataCenter)
        {
        }

        public override bool IsBeyondMap{get{return true;}}


        public bool UseStateView
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Levels without an ability are skipped. With Level 2, the entry at index 3 is New,
        /// indices 0 to 2 are Available and higher ones are Unavailable. Available and new entries
        /// are labelled with the 1-based level, for example "lvl_formatted" with 4 for index 3,
        /// while locked ones get the localized "open" text.
        /// </summary>
        public List<NextLevelItemEntry> GetNewLevelItems()
        {
            List<NextLevelItemEntry> items = new List<NextLevelItemEntry>();
            for (int i = 0; i < Def.levels.Length; ++i)
            {
                var actionId = (Def.levels[i] as CommandPostLevelDef).ability;
                if (actionId == null)
                {
                    continue;
                }
                var itemStateType = NextLevelItemEntry.StateType.Unavailable;
                if (i == Level + 1)
                {
                    itemStateType = NextLevelItemEntry.StateType.New;
                }
                else if (i <= Level)
                {
                    itemStateType = NextLevelItemEntry.StateType.Available;
                }
                var action = _sharedLogic.Defs.actions[actionId];
                items.Add(new NextLevelItemEntry(
                      action.icon
                    , 0.7f
                    , itemStateType == NextLevelItemEntry.StateType.Unavailable ? "open".Localize() : "lvl_formatted".Localize(i + 1)
                    , itemStateType
                    , action.name
                    , action.desc
                ));
            }

            return items;
        }
    }
}
