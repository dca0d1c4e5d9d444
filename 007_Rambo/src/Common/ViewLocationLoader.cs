/*
 * Gives LocationLoader the location and ambient prefab ids taken from the map location info passed
 * in at construction.
 */
using JetBrains.Annotations;
using Elravan.Common.Resources;
using Elravan.Resources;
using Rambo.Locations;
using Rambo.Models;
using Rambo.Utils;
using UnityEngine;

namespace Rambo.Common
{
	public class ViewLocationLoader : LocationLoader 
	{
		readonly MapLocationInfo _locationInfo;

		public ViewLocationLoader (MapLocationInfo locationInfo)
		{
			_locationInfo = locationInfo;
		}

		protected override string LocationPrefabId
		{
			get { return _locationInfo.PrefabId; }
		}

		protected override string AmbientPrefabId
		{
			get { return _locationInfo.AmbientPrefabId; }
		}

		protected override GoType LocationParentType
		{
			// Loaded location objects go under the Location parent type.
			get { return GoType.Location; }
		}
	}
}
