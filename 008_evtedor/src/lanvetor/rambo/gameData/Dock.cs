using System;
using lanvetor.rambo.gameData;
using haxe.lang;
using lanvetor.rambo.defData;

namespace lanvetor.rambo.gameData {
	/// <summary>
	/// Auto generated bindable class for haxe.rambo.data.Dock
	/// </summary>
	public class Dock : MapItem, IDispatcher {
		
		/// <summary>
		/// Dock class constructor.
		/// </summary>
		/// <param name="value">Object with values for bootstrapping.</param>
		public Dock(object value)  : base(((object) (value) )) {
			
		}
	}
}
