/*
 * Pairs a minimum fragment count with its label colour.
 */
using System;
using UnityEngine;

namespace Rambo.Gui.Controllers.Elements
{
	[Serializable]
	public class HeroCardFragmentCountColor
	{
		public int Min;

		public Color Color;
	}
}
