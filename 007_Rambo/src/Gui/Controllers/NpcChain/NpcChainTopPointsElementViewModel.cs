/*
 * Standard row view model adding the entry's Time, formatted by Converter.MsToFormatedString, as
 * TimeText.
 */
using Elravan.Locale;
using Rambo.Utils;
using UnityEngine;

namespace Rambo.Gui.Controllers.NpcChain
{
	public class NpcChainTopPointsElementViewModel : NpcChainTopPointsElementViewModelBase
	{
		public NpcChainTopPointsElementViewModel(IViewModelFactory factory) : base(factory)
		{
		}

		public string TimeText => Converter.MsToFormatedString(Data.TopEntry.Time);
	}
}
