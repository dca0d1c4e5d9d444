/*
 * Pairs an activity id with an inbox message. The message is built through ChildClassFactory under
 * the InboxMessageBase name and then cast, so any InboxMessageBase subclass is accepted and any
 * other type makes the cast throw.
 */
using lanvetor.rambo.gameData;

namespace lanvetor.rambo.defData {
public class InboxMessageDef  {
	
	public InboxMessageDef(object value) {
		this._activityId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "activityId", 1492434826, true));
		this._message =  ((lanvetor.rambo.gameData.InboxMessageBase) (ChildClassFactory.create<object>("lanvetor.rambo.gameData.InboxMessageBase", haxe.lang.Runtime.getField(value, "message", 437335495, true))) );
	}
	
	
	public InboxMessageBase message {
		get { return this._get_message(); }
	}
	
	public string activityId {
		get { return this._get_activityId(); }
	}
	
	
	protected string _get_activityId() {
		return this._activityId;
	}
	
	protected InboxMessageBase _get_message() {
		return this._message;
	}
	
	protected string _activityId;
	
	protected InboxMessageBase _message;
	
}
}
