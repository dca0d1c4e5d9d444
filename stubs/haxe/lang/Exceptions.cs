// Stand-in for the Haxe runtime (C# target): exceptions that carry any Haxe value, and the last caught one.
using System;

namespace haxe.lang
{
	public static class Exceptions
	{
		[ThreadStatic]
		public static Exception exception;
	}

	public class HaxeException : Exception
	{
		public readonly object obj;

		public HaxeException(object obj) : base(Runtime.toString(obj))
		{
			this.obj = obj;
		}

		public object getObject()
		{
			return this.obj;
		}

		public override string ToString()
		{
			return "Haxe Exception: " + global::haxe.root.Std.@string(this.obj) + "\n" + this.StackTrace;
		}

		public static Exception wrap(object obj)
		{
			Exception e = obj as Exception;
			return e ?? new HaxeException(obj);
		}
	}
}
