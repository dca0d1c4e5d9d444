/*
 * Derives every display string of a leaderboard row from one NpcChainTopPointsElementData; SetData
 * swaps the data and raises change notifications for all properties so bound views re-read them.
 */
using Elravan.Locale;
using Rambo.NpcChain.Data;
using Rambo.Utils;
using UnityEngine;

namespace Rambo.Gui.Controllers.NpcChain
{
	public abstract class NpcChainTopPointsElementViewModelBase : ViewModelBase
	{
		protected NpcChainTopPointsElementData Data { get; private set; }
		public override bool CanRefreshBindings => false;

		public string PlayerName => Data.TopEntry.Name;
		/// <summary>
		/// Level is shown plus one: a stored 0 is passed to lvl_formatted as 1.
		/// </summary>
		public string PlayerLevel => "lvl_formatted".Localize(Data.TopEntry.Level + 1).ToLowerInvariant();
		public string PlayerAvatarUrl => Data.TopEntry.PictureUrl;

		public string AvatarBackgroundColor => Data.IsPlayer ? "selected" : "unselected";

		public bool IsPlaceChanged => Data.TopEntry.TopPlacementChange != 0;
		public string PlaceText => Data.Place.ToString();
		/// <summary>
		/// Places map to badge keys 1 to 4: place 1 gives "1", place 7 gives "4", and a place below
		/// 1 gives "1".
		/// </summary>
		public string PlaceBackgroundSprite => Mathf.Clamp(Data.Place, 1, 4).ToString();
		public string PlaceChangedIcon {
			
			get
			{
				if(Data.TopEntry.TopPlacementChange == 0)
					return "equal";
				
				return Data.TopEntry.TopPlacementChange > 0 ? "arrowUp" : "arrowDown";
			}
		}
		/// <summary>
		/// A zero change yields downColor, but the label is hidden then because IsPlaceChanged is
		/// false.
		/// </summary>
		public string PlaceChangedColor => Data.TopEntry.TopPlacementChange > 0 ? "upColor" : "downColor";
		public string PlaceChangedText => Data.TopEntry.TopPlacementChange.ToString();

		public string ProgressText => $"{Data.TopEntry.Progress}/{Data.MaxProgress}";
		public string PointsText => Formatter.SplitNumber(Data.TopEntry.Points);

		protected NpcChainTopPointsElementViewModelBase(IViewModelFactory factory) : base(factory)
		{
		}

		public void SetData(NpcChainTopPointsElementData data)
		{
			Data = data;
			AllPropertiesChanged();
		}
	}
}
