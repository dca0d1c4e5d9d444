/*
 * Serializable table mapping string ids to colors. Lookups scan linearly and the first match wins;
 * a miss logs a warning and returns the given default or white.
 */
using Elravan.Log;
using UnityEngine;

namespace Rambo.Gui.Controllers
{
	[System.Serializable]
	public class ColorData
	{
		public string Id;
		public Color Color;
	}

	[System.Serializable]
	public class ColorsMap
	{
		[SerializeField] private ColorData[] _colorsMap;
		[HideInInspector] [SerializeField] private bool _foldout;

		public Color this[string key]
		{
			get { return GetColor(key); }
		}

		public Color GetColor(string id, Color? defaultColor = null)
		{
			foreach (var cd in _colorsMap)
			{
				if (cd.Id == id)
				{
					return cd.Color;
				}
			}
			Tracer.LogWarning("No color with key: " + id, TagType.Gui);
			return defaultColor ?? Color.white;
		}
	}
}
