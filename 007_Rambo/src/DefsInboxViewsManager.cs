/*
 * Supplies the inherited inbox view tracking with def news, returning the news active at the
 * current game time each time it is asked.
 */
using System.Collections.Generic;
using JsonFx.Json;
using Elravan.Common;
using Rambo.SharedLogic;
using lanvetor.rambo.gameData;

public class DefsInboxViewsManager : InboxViewsManager
{
	public DefsInboxViewsManager(ISharedLogic logic, string prefsKey)
		: base(logic, prefsKey)
	{
	}

	protected override IEnumerable<InboxMessage> GetSourceMessages()
	{
		return _logic.Queries.GetDefActiveNews(_logic.TimeProvider.GetTime());
	}
}
