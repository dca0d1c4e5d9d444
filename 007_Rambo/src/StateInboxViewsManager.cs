/*
 * Supplies the inherited inbox view tracking with the player's own inbox messages from the current
 * self data.
 */
using Elravan.Common;
using Rambo.SharedLogic;
using lanvetor.rambo.gameData;
using System.Collections.Generic;
using System.Linq;

public class StateInboxViewsManager : InboxViewsManager
{
	public StateInboxViewsManager(ISharedLogic logic, string prefsKey)
		: base(logic, prefsKey)
	{
	}

	protected override IEnumerable<InboxMessage> GetSourceMessages()
	{
		// A missing collection yields an empty sequence instead of null.
		if (_logic.Data.self.inboxMessages == null)
			return Enumerable.Empty<InboxMessage>();

		return _logic.Data.self.inboxMessages.Values;
	}

}
