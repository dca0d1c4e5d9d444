namespace evtedor.modules {
	/// <summary>
	/// Told of every change of the items of the map: added, removed, moved, a new state (with the old
	/// one) and a new level (with the old one).
	/// </summary>
	public interface IMapChangeListener : global::haxe.lang.IHxObject {
		void itemAdded(object item);
		void itemRemoved(object item);
		void itemMoved(object item);
		void itemStateChanged(object item, object oldState);
		void itemLevelChanged(object item, int oldLevel);
	}
}
