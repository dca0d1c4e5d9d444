/*
 * Contract for game data objects that take a change addressed by a stack of keys.
 */
using System.Collections.Generic;
using haxe.lang;
using haxe.root;

namespace lanvetor.rambo.gameData
{
	public interface IDispatcher
	{
		bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value);
	}
}
