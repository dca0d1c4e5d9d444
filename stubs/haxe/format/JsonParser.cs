// Stand-in for the Haxe runtime (C# target): haxe.format.JsonParser, JSON text to DynamicObject, Array<object> and values.
using System;
using System.Globalization;
using System.Text;
using haxe.lang;
using haxe.root;

namespace haxe.format
{
	/// <summary>
	/// Objects become DynamicObject, arrays Array&lt;object&gt;, whole numbers in int range int, other numbers double.
	/// </summary>
	public class JsonParser
	{
		readonly string str;

		int pos;

		public JsonParser(string str)
		{
			this.str = str;
		}

		public object parseRec()
		{
			object value = this.value();
			this.skipBlanks();
			if (this.pos < this.str.Length)
			{
				this.invalidChar();
			}
			return value;
		}

		void skipBlanks()
		{
			while (this.pos < this.str.Length && (this.str[this.pos] == ' ' || this.str[this.pos] == '\t' || this.str[this.pos] == '\r' || this.str[this.pos] == '\n'))
			{
				this.pos++;
			}
		}

		void invalidChar()
		{
			throw HaxeException.wrap(this.pos < this.str.Length ? "Invalid char " + this.str[this.pos] + " at position " + this.pos : "Unexpected end of JSON");
		}

		char next()
		{
			this.skipBlanks();
			if (this.pos >= this.str.Length)
			{
				this.invalidChar();
			}
			return this.str[this.pos];
		}

		object value()
		{
			char c = this.next();
			switch (c)
			{
				case '{':
				{
					this.pos++;
					DynamicObject obj = new DynamicObject();
					if (this.next() == '}')
					{
						this.pos++;
						return obj;
					}
					while (true)
					{
						if (this.next() != '"')
						{
							this.invalidChar();
						}
						this.pos++;
						string field = this.parseString();
						if (this.next() != ':')
						{
							this.invalidChar();
						}
						this.pos++;
						obj.__hx_setField(field, FieldLookup.hash(field), this.value(), false);
						c = this.next();
						this.pos++;
						if (c == '}')
						{
							return obj;
						}
						if (c != ',')
						{
							this.pos--;
							this.invalidChar();
						}
					}
				}
				case '[':
				{
					this.pos++;
					Array<object> arr = new Array<object>();
					if (this.next() == ']')
					{
						this.pos++;
						return arr;
					}
					while (true)
					{
						arr.push(this.value());
						c = this.next();
						this.pos++;
						if (c == ']')
						{
							return arr;
						}
						if (c != ',')
						{
							this.pos--;
							this.invalidChar();
						}
					}
				}
				case '"':
					this.pos++;
					return this.parseString();
				case 't':
					return this.word("true", true);
				case 'f':
					return this.word("false", false);
				case 'n':
					return this.word("null", null);
				default:
					if (c == '-' || (c >= '0' && c <= '9'))
					{
						return this.parseNumber();
					}
					this.invalidChar();
					return null;
			}
		}

		object word(string w, object value)
		{
			if (string.CompareOrdinal(this.str, this.pos, w, 0, w.Length) != 0)
			{
				this.invalidChar();
			}
			this.pos += w.Length;
			return value;
		}

		/// <summary>
		/// Only the characters are checked here, so forms that haxe.format.JsonParser rejects as
		/// invalid numbers pass whenever .NET can parse them. For example, "01" gives int 1 and
		/// "1." gives double 1.
		/// </summary>
		object parseNumber()
		{
			int start = this.pos;
			bool isFloat = false;
			if (this.str[this.pos] == '-')
			{
				this.pos++;
			}
			while (this.pos < this.str.Length)
			{
				char c = this.str[this.pos];
				if (c == '.' || c == 'e' || c == 'E' || c == '+' || (c == '-' && this.pos > start))
				{
					isFloat = true;
				}
				else if (c < '0' || c > '9')
				{
					break;
				}
				this.pos++;
			}
			string s = this.str.Substring(start, this.pos - start);
			int i;
			if (!isFloat && int.TryParse(s, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out i))
			{
				return i;
			}
			double d;
			if (!double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
			{
				throw HaxeException.wrap("Invalid number: " + s);
			}
			return d;
		}

		string parseString()
		{
			StringBuilder b = null;
			int start = this.pos;
			while (true)
			{
				if (this.pos >= this.str.Length)
				{
					throw HaxeException.wrap("Unclosed string");
				}
				char c = this.str[this.pos++];
				if (c == '"')
				{
					break;
				}
				if (c != '\\')
				{
					continue;
				}
				if (b == null)
				{
					b = new StringBuilder();
				}
				b.Append(this.str, start, this.pos - start - 1);
				char e = this.str[this.pos++];
				switch (e)
				{
					case 'r':
						b.Append('\r');
						break;
					case 'n':
						b.Append('\n');
						break;
					case 't':
						b.Append('\t');
						break;
					case 'b':
						b.Append('\b');
						break;
					case 'f':
						b.Append('\f');
						break;
					case 'u':
						b.Append((char) Convert.ToInt32(this.str.Substring(this.pos, 4), 16));
						this.pos += 4;
						break;
					// haxe.format.JsonParser throws on an escape it does not know, but this stub
					// keeps the escaped character, so \x gives x. Its \" \\ \/ cases match Haxe.
					default:
						b.Append(e);
						break;
				}
				start = this.pos;
			}
			if (b == null)
			{
				return this.str.Substring(start, this.pos - start - 1);
			}
			return b.Append(this.str, start, this.pos - start - 1).ToString();
		}
	}
}
