/*
 * Keeps the topmost restorable dialog across game state switches. On a state change, the last
 * IRestorableDialog the GUI manager holds is saved under the state being left, if its CanSave
 * agrees. A dialog saved earlier for the state being entered is then shown again and given back
 * its data. Initialize must run first, to record the current state and subscribe.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;

namespace Rambo.Services.DialogRecovery
{
    public class DialogRecoveryService : ServiceBase, IDialogRecoveryService
    {
        /// <summary>
        /// At most one saved dialog per state; a later save for the same state replaces the earlier
        /// one.
        /// </summary>
        private readonly IDictionary< GameState, DialogSavedState > _dialogs = new Dictionary< GameState, DialogSavedState >();
        private GameState _gameState;

        private IRestorableDialog GetRestorableDialog()
        {
            return Use< Rambo.Services.ViewServices.IGuiManager >().GetAll< IRestorableDialog >().LastOrDefault();
        }

        private void OnGameStateChanged( GameState newGameState )
        {
            // Saving uses the old state before _gameState moves on. Example: a dialog open in
            // state A is saved under A when switching to B, and switching back to A shows it again
            // and drops the entry.
            TrySaveDialog( _gameState );
            TryRestoreDialog( newGameState );
            _gameState = newGameState;
        }

        private void TrySaveDialog( GameState gameState )
        {
            var dialog = GetRestorableDialog();

            if( dialog == null )
            {
                return;
            }

            if( !dialog.CanSave( gameState ) )
            {
                return;
            }

            _dialogs[ gameState ] = new DialogSavedState( dialog.GetType(), dialog.DialogState );
        }

        private void TryRestoreDialog( GameState gameState )
        {
            if( !_dialogs.ContainsKey( gameState ) )
            {
                return;
            }

            var info = _dialogs[ gameState ];
            _dialogs.Remove( gameState );

            ( ( IRestorableDialog )Use< Rambo.Services.ViewServices.IGuiManager >().Show( info.Type ) ).Restore( info.Data );
        }

        public void Initialize()
        {
            _gameState = GameStateManager.GameState;
            GameStateManager.GameStateChanged += OnGameStateChanged;
        }

        /// <summary>
        /// Clears the saved dialogs but keeps the state-change subscription.
        /// </summary>
        public void Reset()
        {
            _dialogs.Clear();
        }

        private class DialogSavedState
        {
            public DialogSavedState(  Type type, object data )
            {
                Type = type;
                Data = data;
            }

            public Type Type
            {
                get; private set;
            }

            public object Data
            {
                get; private set;
            }
        }
    }
}
