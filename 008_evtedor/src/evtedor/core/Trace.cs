using haxe.lang;

namespace evtedor.core {
	/// <summary>
	/// Sends haxe.Log.trace, which the logic calls for its diagnostics, to a Logger.
	/// </summary>
	public class Trace {
		public static void setupTrace(Logger logger) {
			global::haxe.Log.trace = new Trace_setupTrace_Fun(logger);
		}
	}

	/// <summary>
	/// trace(message, posInfos): passes "file:line: message" to the logger, or the bare message
	/// when no position is given.
	/// </summary>
	public class Trace_setupTrace_Fun : Function {
		public Trace_setupTrace_Fun(Logger logger) : base(2, 0) {
			this.logger = logger;
		}

		public Logger logger;

		public override object __hx_invoke2_o(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2) {
			object v = (__fn_dyn1 == Runtime.undefined) ? ((object) (__fn_float1)) : __fn_dyn1;
			object infos = (__fn_dyn2 == Runtime.undefined) ? null : __fn_dyn2;
			string message = global::haxe.root.Std.@string(v);
			if (infos != null) {
				message = Runtime.toString(Runtime.getField(infos, "fileName", 1648581351, false)) + ":" + Runtime.toInt(Runtime.getField(infos, "lineNumber", 1981972957, false)) + ": " + message;
			}
			this.logger.trace(message);
			return null;
		}
	}
}
