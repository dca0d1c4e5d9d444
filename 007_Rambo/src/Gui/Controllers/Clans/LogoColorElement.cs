/*
 * Logo carousel item whose data is an integer color, shown by tinting its image with the
 * hex-converted value.
 */
using UnityEngine;
using Rambo.Utils;

namespace Rambo.Gui.Controllers.Clans
{
	public class LogoColorElement : LogoPartElement<int>
	{
		public override void Init(int color)
		{
			base.Init(color);

			_image.color = Converter.HexToColor(color);
		}
	}
}
