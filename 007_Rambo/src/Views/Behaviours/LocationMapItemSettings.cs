using UnityEngine;

namespace Rambo.Views.Behaviours
{
	/// <summary>
	/// Settings of a location's map item: the selection visuals and the material laid over the
	/// item while a hero or a zone effect boosts it.
	/// </summary>
	public class LocationMapItemSettings : CommonMapItemSettings
	{
		[SerializeField]
		private Material _boostedMaterial;

		public Material BoostedMaterial
		{
			get { return _boostedMaterial; }
		}
	}
}
