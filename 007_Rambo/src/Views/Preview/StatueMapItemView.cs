/*
 * Map view for statue models, adding nothing to MapItemView's behaviour.
 */
using Rambo.Models;
using Rambo.Views.Common;

namespace Rambo.Views.Preview
{
	public class StatueMapItemView : MapItemView<StatueMapItemModel>
	{
		public StatueMapItemView() {}
	}
}
