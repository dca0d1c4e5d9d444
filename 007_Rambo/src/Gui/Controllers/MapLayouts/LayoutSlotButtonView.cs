/*
 * Visual state of one layout slot button. SetTakenView, SetEmptyView and SetLockedView each switch
 * on one of the three state backgrounds, turn off selectedBg, and apply that state's text colour.
 * SetSelected sets selectedBg and notSelected to opposite values. Calling a state setter after
 * SetSelected(true) therefore removes the highlight while leaving notSelected off.
 */
using Elravan.Common;
using Rambo.Tutorial;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.MapLayouts
{
    [RequireComponent(typeof(SpecialButton))]
    public class LayoutSlotButtonView : MonoBehaviour
    {
        [SerializeField] private Text text;
        [SerializeField] private GameObject selectedBg;
        [SerializeField] private GameObject emptyBg;
        [SerializeField] private GameObject takenBg;
        [SerializeField] private GameObject lockedBg;
        [SerializeField] private GameObject notSelected;

        [SerializeField] private Color textEmpty;
        [SerializeField] private Color textTaken;
        [SerializeField] private Color textLocked;

        public void SetTakenView()
        {
            text.color = textTaken;
            this.selectedBg.SetActive(false);
            this.emptyBg.SetActive(false);
            this.takenBg.SetActive(true);
            lockedBg.SetActive(false);
        }

        public void SetEmptyView()
        {
            text.color = textEmpty;
            this.selectedBg.SetActive(false);
            this.emptyBg.SetActive(true);
            this.takenBg.SetActive(false);
            lockedBg.SetActive(false);
        }

        public void SetLockedView()
        {
            text.color = textLocked;
            this.selectedBg.SetActive(false);
            this.emptyBg.SetActive(false);
            this.takenBg.SetActive(false);
            lockedBg.SetActive(true);
        }

        public void SetSelected(bool val)
        {
            this.selectedBg.SetActive(val);
            this.notSelected.SetActive(!val);
        }

        public void SetText(string val)
        {
            this.text.text = val;
        }
    }
}
