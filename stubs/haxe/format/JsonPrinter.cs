// Stand-in for the Haxe runtime (C# target): haxe.format.JsonPrinter, values to JSON text.
using System;
using System.Globalization;
using System.Text;
using haxe.lang;
using haxe.root;
using Array = haxe.root.Array;
using Type = haxe.root.Type;

namespace haxe.format
{
	public class JsonPrinter
	{
		readonly StringBuilder buf = new StringBuilder();

		readonly Function replacer;

		readonly string indent;

		int nind;

		JsonPrinter(Function replacer, string space)
		{
			this.replacer = replacer;
			this.indent = space;
		}

		/// <summary>
		/// Objects print their fields (Reflect.fields order), maps their keys, enums their index; whole floats print
		/// as integers, NaN and infinities as null. space, when given, indents each level.
		/// </summary>
		public static string print(object o, Function replacer, string space)
		{
			JsonPrinter printer = new JsonPrinter(replacer, space);
			printer.write("", o);
			return printer.buf.ToString();
		}

		void newline()
		{
			if (this.indent != null)
			{
				this.buf.Append('\n');
				for (int i = 0; i < this.nind; i++)
				{
					this.buf.Append(this.indent);
				}
			}
		}

		void write(object key, object v)
		{
			if (this.replacer != null)
			{
				v = this.replacer.__hx_invoke2_o(0.0, key, 0.0, v);
			}
			if (v == null)
			{
				this.buf.Append("null");
			}
			else if (v is string)
			{
				this.quote((string) v);
			}
			else if (v is bool)
			{
				this.buf.Append((bool) v ? "true" : "false");
			}
			else if (Runtime.isNumber(v))
			{
				double d = Runtime.toDouble(v);
				this.buf.Append(double.IsNaN(d) || double.IsInfinity(d) ? "null" : Runtime.toString(v));
			}
			else if (v is haxe.lang.Enum)
			{
				this.buf.Append(((haxe.lang.Enum) v)._hx_index.ToString(CultureInfo.InvariantCulture));
			}
			else if (v is Array)
			{
				Array a = (Array) v;
				this.buf.Append('[');
				this.nind++;
				for (int i = 0; i < a.length; i++)
				{
					if (i > 0)
					{
						this.buf.Append(',');
					}
					this.newline();
					this.write(i, a.__get(i));
				}
				this.nind--;
				if (a.length > 0)
				{
					this.newline();
				}
				this.buf.Append(']');
			}
			else if (v is haxe.ds.StringMap)
			{
				haxe.ds.StringMap m = (haxe.ds.StringMap) v;
				DynamicObject o = new DynamicObject();
				foreach (object k in m.keyArray())
				{
					o.__hx_setField((string) k, FieldLookup.hash((string) k), m.get((string) k), false);
				}
				this.objString(o);
			}
			else if (v is Date)
			{
				this.quote(v.ToString());
			}
			else
			{
				// haxe.format.JsonPrinter prints a function reached here (at top level or as an
				// array element) as "<fun>", but in this stub it falls through to objString.
				this.objString(v);
			}
		}

		void objString(object v)
		{
			Array<object> fields = Reflect.fields(v);
			this.buf.Append('{');
			this.nind++;
			bool empty = true;
			for (int i = 0; i < fields.length; i++)
			{
				string f = (string) fields.__get(i);
				object value = Reflect.field(v, f);
				if (value is Function)
				{
					continue;
				}
				if (!empty)
				{
					this.buf.Append(',');
				}
				empty = false;
				this.newline();
				this.quote(f);
				this.buf.Append(this.indent == null ? ":" : ": ");
				this.write(f, value);
			}
			this.nind--;
			if (!empty)
			{
				this.newline();
			}
			this.buf.Append('}');
		}

		void quote(string s)
		{
			this.buf.Append('"');
			foreach (char c in s)
			{
				switch (c)
				{
					case '"':
						this.buf.Append("\\\"");
						break;
					case '\\':
						this.buf.Append("\\\\");
						break;
					case '\n':
						this.buf.Append("\\n");
						break;
					case '\r':
						this.buf.Append("\\r");
						break;
					case '\t':
						this.buf.Append("\\t");
						break;
					case '\b':
						this.buf.Append("\\b");
						break;
					case '\f':
						this.buf.Append("\\f");
						break;
					default:
						if (c < 0x20)
						{
							this.buf.Append("\\u").Append(((int) c).ToString("x4", CultureInfo.InvariantCulture));
						}
						else
						{
							this.buf.Append(c);
						}
						break;
				}
			}
			this.buf.Append('"');
		}
	}
}
