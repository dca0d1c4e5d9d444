// Stand-in for the Haxe runtime (C# target): haxe.Log.trace, a message with its source position to the console.
using System;
using haxe.lang;

namespace haxe
{
	public static class Log
	{
		/// <summary>
		/// Called as trace(message, posInfos); prints "file:line: message". Code may put another function here.
		/// </summary>
		public static Function trace = new Log_trace();

		sealed class Log_trace : Function
		{
			public Log_trace() : base(2, 0)
			{
			}

			public override object __hx_invoke2_o(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2)
			{
				object v = __fn_dyn1 == Runtime.undefined ? __fn_float1 : __fn_dyn1;
				object infos = __fn_dyn2 == Runtime.undefined ? null : __fn_dyn2;
				string message = haxe.root.Std.@string(v);
				if (infos != null)
				{
					message = Runtime.toString(Runtime.getField(infos, "fileName", 1648581351, false)) + ":" + Runtime.toInt(Runtime.getField(infos, "lineNumber", 1981972957, false)) + ": " + message;
				}
				Console.WriteLine(message);
				return null;
			}
		}
	}
}
