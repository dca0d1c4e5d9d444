/*
 * Abstract base for star rows that are built from a value and cleared.
 */
using UnityEngine;
namespace Rambo.Gui.Controllers.Elements
{
    public abstract class HeroStarsBase : MonoBehaviour
    {
        public abstract void Init(int value, TextAnchor alignment, Vector2? starImageSize = null);
        public abstract void Clear();
    }
}
