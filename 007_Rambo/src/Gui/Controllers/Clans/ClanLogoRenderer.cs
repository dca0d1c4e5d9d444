using Rambo.Clans;
using Rambo.Utils;
using lanvetor.rambo.defData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Clans
{
    /// <summary>
    /// Draws a clan logo: the front and the back sprites of the clan defs at the logo's indices,
    /// each tinted with its colour. A small logo (as lists show it) has its parts scaled down.
    /// </summary>
    public class ClanLogoRenderer : MonoBehaviour
    {
        [SerializeField]
        private Image _front;

        [SerializeField]
        private Image _back;

        [SerializeField]
        private SpritesContainer _sprites;

        [SerializeField]
        private float _smallScale = 0.5f;

        public void Init(ClanLogo logo, ClanDef clanDef, bool small = false)
        {
            SetPart(_front, clanDef.fronts, logo.FrontIndex, clanDef.frontColors, logo.FrontColorIndex, small);
            SetPart(_back, clanDef.backs, logo.BackIndex, clanDef.backColors, logo.BackColorIndex, small);
        }

        /// <summary>
        /// An index past the defs (a logo from newer defs) leaves that part empty.
        /// </summary>
        private void SetPart(Image image, string[] sprites, byte spriteIndex, int[] colors, byte colorIndex, bool small)
        {
            image.sprite = spriteIndex < sprites.Length ? _sprites.GetSprite(sprites[spriteIndex]) : null;
            image.color = colorIndex < colors.Length ? Converter.HexToColor(colors[colorIndex]) : Color.white;
            image.enabled = image.sprite != null;
            image.transform.localScale = Vector3.one * (small ? _smallScale : 1f);
        }

        /// <summary>
        /// Lets go of the sprites when the logo's owner goes.
        /// </summary>
        public void Dispose()
        {
            _front.sprite = null;
            _back.sprite = null;
        }
    }
}
