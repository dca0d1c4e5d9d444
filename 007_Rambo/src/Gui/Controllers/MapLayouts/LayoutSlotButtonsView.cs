/*
 * Builds and refreshes a row of six map layout slot buttons. Init clones the prefab six times
 * under this object and wires clicks for the first available slots. The remaining slots are locked
 * and show their unlock text. Init then destroys the prefab and calls UpdateState. UpdateState
 * marks each available slot as taken or empty, and SetSelected highlights one slot and disables
 * it.
 */
using System;
using System.Collections.Generic;
using Elravan.Locale;
using Rambo.Models;
using UnityEngine;

using UnityEngine.UI;

namespace Rambo.Gui.Controllers.MapLayouts
{
    public class LayoutSlotButtonsView : MonoBehaviour
    {
        private const int MaxSlots = 6;

        [SerializeField]
        private LayoutSlotButtonView prefab;

        /// <summary>
        /// Filled only by Init, which adds six entries on every call; the other methods index into
        /// it by slot number.
        /// </summary>
        private List<LayoutSlotButtonView> buttons = new List<LayoutSlotButtonView>();

        private int available;

        public bool t;

        public void Init(int available, int[] taken, Dictionary<int, int> slotUnlocksMap, Action<int> onClick)
        {
            this.available = available;
            for (int i = 0; i < MaxSlots; i++)
            {
                this.buttons.Add(prefab.gameObject.InstantiateInParent(gameObject).GetComponent<LayoutSlotButtonView>());
                if (i < available)
                {
                    // Copying i into a local gives each listener its own slot index instead of the
                    // loop variable.
                    int id = i;
                    this.buttons[i].GetComponent<Button>().onClick.AddListener(() => onClick(id));
                }
                else
                {
                    this.buttons[i].SetLockedView();
                    this.buttons[i].GetComponent<Button>().interactable = false;
                    // slotUnlocksMap must contain every locked index from available up to 5, or
                    // the lookup throws KeyNotFoundException.
                    this.buttons[i].SetText(string.Format("mapLayouts_slot_locked".Localize(), slotUnlocksMap[i]));
                }
            }

            // The template is destroyed once all six copies exist.
            Destroy(prefab.gameObject);
            UpdateState(taken);
        }

        public void UpdateState(int[] taken)
        {
            for (int i = 0; i < MaxSlots; i++)
            {
                if (i < this.available)
                {
                    // Taken slots show a 1-based number, so index 2 reads as the slot prefix
                    // followed by 3. Locked slots are skipped and keep their unlock text.
                    bool isTaken = Array.IndexOf(taken, i) > -1;
                    if (isTaken)
                    {
                        this.buttons[i].SetTakenView();
                        this.buttons[i].SetText("mapLayouts_slot_prefix".Localize() + " " + (i + 1));
                    }
                    else
                    {
                        this.buttons[i].SetEmptyView();
                        this.buttons[i].SetText("mapLayouts_slot_empty".Localize());
                    }
                }
            }
        }

        public void SetSelected(int slot)
        {
            // Only available slots are touched. The chosen slot is made non-interactable so it
            // cannot be clicked again, and a slot number outside the range deselects them all.
            for (int i = 0; i < available; i++)
            {
                var selected = slot == i;
                buttons[i].GetComponent<Button>().interactable = !selected;
                buttons[i].SetSelected(selected);
            }
        }
    }
}
