/*
 * A map item whose constructor passes the raw value straight to MapItem and adds no state of its
 * own.
 */
using lanvetor.rambo.vector;
using System;
using Array = System.Array;
using haxe.root;
using lanvetor.rambo.gameData;

namespace lanvetor.rambo.gameData{
	public class MercenaryCenter : global::lanvetor.rambo.gameData.MapItem, global::lanvetor.rambo.gameData.IDispatcher {
		
		
		public    MercenaryCenter(object value)
			    : base(value){
		}
		
		
	}
}
