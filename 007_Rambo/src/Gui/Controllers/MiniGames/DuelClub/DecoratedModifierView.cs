/*
 * Extends the modifier view with three groups of decoration objects and shows the group that
 * matches the modifier state bound from the view model. Each state change sets all three groups,
 * so the previous state's decorations are turned off. A state other than Changed, New or Passed
 * hides every group.
 */
using System;
using System.Linq.Expressions;
using Rambo.Gui.Controllers.Elements.BattleModifiers;
using evtedor.modules.duelClub;
using UnityEngine;

namespace Rambo.Gui.Controllers.MiniGames.DuelClub
{
    [Resource(GUI_PATH + NAME)]
    public class DecoratedModifierView : ModifierViewBase<DecoratedModifierViewModel>
    {
        private const string GUI_PATH = "Gui/MiniGames/DuelClub/";
        private const string NAME = "DecoratedModifierView";

        [SerializeField] private GameObject[] _newDecorations;
        [SerializeField] private GameObject[] _changedDecorations;
        [SerializeField] private GameObject[] _passedDecorations;

        private DuelClubModifierState DecorationState
        {
            get { throw new NotSupportedException(); }
            set => ApplyState(value);
        }

        protected override void PrepareBindings()
        {
            base.PrepareBindings();
            
            Bind(()=>DecorationState, vm => vm.DecorationState);
        }

        /// <summary>
        /// For example, moving from New to Passed turns the New objects off and the Passed objects
        /// on in one call.
        /// </summary>
        private void ApplyState(DuelClubModifierState state)
        {
            SwitchDecorations(_changedDecorations, state == DuelClubModifierState.Changed);
            SwitchDecorations(_newDecorations, state == DuelClubModifierState.New);
            SwitchDecorations(_passedDecorations, state == DuelClubModifierState.Passed);
        }

        /// <summary>
        /// An empty array is a no-op.
        /// </summary>
        private void SwitchDecorations(GameObject[] decorations, bool isActive)
        {
            foreach (var decoration in decorations)
            {
                decoration.gameObject.SetActive(isActive);
            }
        }
    }
}
