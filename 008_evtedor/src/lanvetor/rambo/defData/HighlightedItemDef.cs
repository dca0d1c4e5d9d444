/*
 * Reads a highlighted item entry in which item and text are required and restriction is optional.
 * HighlightedItemDef_item is a nested wrapper whose only value, rentableHeroDefId, is also
 * optional. Both restriction and item.rentableHeroDefId can therefore be null, while item itself
 * is set whenever the constructor returns.
 */
namespace lanvetor.rambo.defData {
public class HighlightedItemDef  {
	
	public HighlightedItemDef(object value) {
		this._item =  new HighlightedItemDef_item(haxe.lang.Runtime.getField(value, "item", 1170195731, true));
		if (haxe.root.Reflect.hasField(value, "restriction")) {
			// restriction is built through ChildClassFactory by type name and cast to
			// RestrictionsDef; an object of any other type makes the cast throw.
			this._restriction =  ((lanvetor.rambo.defData.RestrictionsDef) (ChildClassFactory.create<object>("lanvetor.rambo.defData.RestrictionsDef", haxe.lang.Runtime.getField(value, "restriction", 996864012, true))) );
		}
		this._text = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "text", 1291439277, true));
	}
	
	
	public string text {
		get { return this._get_text(); }
	}
	
	public RestrictionsDef restriction {
		get { return this._get_restriction(); }
	}
	
	public HighlightedItemDef_item item {
		get { return this._get_item(); }
	}
	
	
	protected HighlightedItemDef_item _get_item() {
		return this._item;
	}
	
	protected RestrictionsDef _get_restriction() {
		return this._restriction;
	}
	
	protected string _get_text() {
		return this._text;
	}
	
	protected HighlightedItemDef_item _item;
	
	protected RestrictionsDef _restriction;
	
	protected string _text;
	
}
public class HighlightedItemDef_item  {
	
	public HighlightedItemDef_item(object value) {
		// Without rentableHeroDefId the id stays null, so callers reading item.rentableHeroDefId
		// must handle null.
		if (haxe.root.Reflect.hasField(value, "rentableHeroDefId")) {
			this._rentableHeroDefId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "rentableHeroDefId", 720526163, true));
		}
	}
	
	
	public string rentableHeroDefId {
		get { return this._get_rentableHeroDefId(); }
	}
	
	
	protected string _get_rentableHeroDefId() {
		return this._rentableHeroDefId;
	}
	
	protected string _rentableHeroDefId;
	
}
}
