/*
 * Inspector-assigned references that InstantSoftHireButton switches between: one background sprite
 * per skin for the Button image, two labels shown one at a time, and one price colour per skin.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.StrengthenSquadsDialog
{
    public class InstantSoftHireButtonLinks : MonoBehaviour
    {
        public Sprite AdsBg;
        public Sprite VipBg;

        public Image Button;

        public GameObject AdsLabel;
        public GameObject VipLabel;
        public Text PriceLabel;

        public Color AdsLabelColor;
        public Color VipLabelColor;
    }
}
