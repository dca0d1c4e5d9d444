/*
 * Wraps a call to the captured StateMapStorage's isPrimaryOwnedMap as a zero-argument Haxe
 * function that returns the result.
 */
using haxe.lang;
using global::haxe.root;

namespace evtedor
{
	public class StateMapStorage___hx_ctor_rambo_StateMapStorage_13__Fun : global::haxe.lang.Function
	{
		public StateMapStorage___hx_ctor_rambo_StateMapStorage_13__Fun(evtedor.StateMapStorage _gthis) : base(0, 0)
		{
			this._gthis = _gthis;
		}


		public override object __hx_invoke0_o()
		{
			return this._gthis.isPrimaryOwnedMap();
		}


		public evtedor.StateMapStorage _gthis;
	}
}
