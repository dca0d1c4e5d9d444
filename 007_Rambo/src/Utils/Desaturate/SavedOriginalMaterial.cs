/*
 * A component holding a material, an optional colour and a desaturated flag.
 */
using UnityEngine;

namespace Rambo.Utils.Desaturate
{
	class SavedOriginalMaterial : MonoBehaviour
	{
        public Material material;
        public Color? color;
        public bool desaturated;
	}
}
