/*
 * Unity component that resolves sprites by id through a SpritesMap assigned in the inspector.
 */
using Rambo.Gui.Controllers;
using UnityEngine;

namespace Rambo.Gui {
	public class SpritesContainer : MonoBehaviour {
		[SerializeField]
		private SpritesMap _spritesMap;

		public Sprite GetSprite(string id) {
			return _spritesMap.GetSprite(id);
		}
	}
}
