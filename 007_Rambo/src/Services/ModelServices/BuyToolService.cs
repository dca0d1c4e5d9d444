/*
 * Starts placement of a newly bought map item or statue. Only one purchase can run at a time:
 * StartBuying sets InProgress and throws if it is already set, and InProgress is cleared only when
 * the tool's Init completion callback runs. Each tool is a fresh instance of a shared map item
 * prefab with the tool component added. It is placed on the nearest free rectangle to the ground
 * point under the screen centre, and the camera is pointed at it. Statues can only be placed from
 * the home location, so BuyStatue first returns home when needed.
 */
using Rambo.Tools;
using Rambo.Utils;
using Rambo.Common;
using Rambo.Services.ViewServices;
using Elravan.Common;
using UnityEngine;
using System;

namespace Rambo.Services.ModelServices
{
	public class BuyToolService : ServiceBase, IBuyToolService
	{
		public bool InProgress { get; private set; }

		private static TBuyTool CreateBuyTool<TBuyTool>() where TBuyTool : BuyTool
		{
			var prefab = Resources.Load<GameObject>("Common/MapItemBase");
			var instance = (GameObject)UnityEngine.Object.Instantiate(prefab);
			return instance.AddComponent<TBuyTool>();
		}

		private void InitializeBuyTool(BuyTool buyTool, string defId, Action callback = null)
		{
			Use<IGuiManager>().CloseAllDialogs();
			var mapItemDef = Use<IDataCenter>().Defs.mapItems[defId];
			var clickPosition = CameraManager.Instance.GetGroundCollision(new Vector2(Screen.width / 2f, Screen.height / 2f));
			Vector2 position;
			// When the screen-centre ray hits no ground, the search starts from the origin.
			// hasPosition tells the tool whether a free spot was found.
			var hasPosition = Use<IDataCenter>().MapModel.TryGetNearestFreeRect(Converter.Vector3ToVector2(clickPosition ?? Vector3.zero), mapItemDef.size, out position);
			buyTool.transform.position = Converter.Vector2ToVector3(position);
			CameraManager.Instance.SetLookPoint(buyTool.transform.position);
			Use<IDataCenter>().ShareContainer(buyTool);
            buyTool.Init(defId, mapItemDef, hasPosition, () =>
            {
                InProgress = false;
                if (callback != null)
                    callback();
            });
        }

		private void StartBuying()
		{
			// Throwing here, before any tool is created, leaves the running purchase untouched.
			if (InProgress)
				throw new InvalidOperationException("Can't start buying! Buying in progress!");

			InProgress = true;
		}

		public void BuyStatue(string statueId, IStatueBuyToolHelper helper, System.Action callback = null)
		{
			StartBuying();
			var initialize = new Action(() =>
			{
				var buyTool = CreateBuyTool<StatueBuyTool>();
				buyTool.SetHelper(helper);
				InitializeBuyTool(buyTool, statueId, callback);

			});

			// Home means the primary owned map while the game is in a location state; otherwise
			// the tool is built only after ReturnHome calls back.
			bool isHome = Use<IDataCenter>().MapModel.IsPrimaryOwnedMap() && GameStateTools.IsLocation(GameStateManager.GameState);
			if (isHome)
			{
				Use<IGuiManager>().CloseAllDialogs();
				initialize();
				return;
			}

			GameStateManager.ReturnHome(() => initialize());
		}

		public void BuyMapItem(string defId, Action callback = null)
		{
			StartBuying();
			InitializeBuyTool(CreateBuyTool<BuyTool>(), defId, callback);
		}
    }
}
