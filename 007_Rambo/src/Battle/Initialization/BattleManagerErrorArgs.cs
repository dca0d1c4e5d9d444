/*
 * Carries a single read-only error message with an event raised to report a battle-manager
 * failure.
 */
namespace Rambo.Battle.Initialization
{
	using System;
	using Elravan.Common;
	using Elravan.Log;
	using Rambo.Battle;
	using Rambo.Common;
	using Rambo.SharedLogic;

	public class BattleManagerErrorArgs : EventArgs
	{
		public BattleManagerErrorArgs(string errorMessage)
		{
			ErrorMessage = errorMessage;
		}

		public string ErrorMessage { get; private set; }
	}
}
