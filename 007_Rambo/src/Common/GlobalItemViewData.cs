/*
 * View data that exposes a shader set in the inspector through a read-only property.
 */
using UnityEngine;

namespace Rambo.Common
{
	public class GlobalItemViewData : ViewData
	{	
		[SerializeField]
		private Shader _sepiaShader;

		public Shader SepiaShader { get { return _sepiaShader; } }
	}
}
