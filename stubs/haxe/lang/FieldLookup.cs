// Stand-in for the Haxe runtime (C# target): field-name hashes and the table that turns them back into names.
using System;
using System.Collections.Concurrent;
using System.Reflection;

namespace haxe.lang
{
	public static class FieldLookup
	{
		static readonly ConcurrentDictionary<int, string> names = new ConcurrentDictionary<int, string>();

		static int scannedAssemblies;

		/// <summary>
		/// The hash the generated code passes beside each field name: acc = (223 * (acc >>> 1) + c) << 1 over the
		/// characters, unsigned, and the result shifted right once; 0 for no name.
		/// </summary>
		public static int hash(string s)
		{
			if (s == null)
				return 0;
			uint acc = 0;
			for (int i = 0; i < s.Length; i++)
			{
				acc = unchecked((223u * (acc >> 1) + s[i]) << 1);
			}
			int h = (int) (acc >> 1);
			register(h, s);
			return h;
		}

		public static void register(int hash, string name)
		{
			if (!names.ContainsKey(hash))
			{
				names.TryAdd(hash, name);
			}
		}

		/// <summary>
		/// The name of a hash. Names come from every hash computed or passed with its name at run time, and
		/// otherwise from the member names and string literals of the loaded assemblies (the generated code names
		/// each field it reads, and object literals give only hashes).
		/// </summary>
		public static string lookupHash(int hash)
		{
			string name;
			if (names.TryGetValue(hash, out name))
			{
				return name;
			}
			scanAssemblies();
			if (names.TryGetValue(hash, out name))
			{
				return name;
			}
			throw new HaxeException("Field name not found for hash " + hash);
		}

		static void scanAssemblies()
		{
			lock (names)
			{
				Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
				if (assemblies.Length == scannedAssemblies)
				{
					return;
				}
				scannedAssemblies = assemblies.Length;
				const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
				foreach (Assembly assembly in assemblies)
				{
					if (assembly.IsDynamic || assembly.FullName.StartsWith("System", StringComparison.Ordinal) || assembly.FullName.StartsWith("Microsoft", StringComparison.Ordinal))
					{
						continue;
					}
					Type[] types;
					try
					{
						types = assembly.GetTypes();
					}
					catch (ReflectionTypeLoadException e)
					{
						types = e.Types;
					}
					foreach (Type type in types)
					{
						if (type == null)
						{
							continue;
						}
						foreach (MemberInfo member in type.GetMembers(all))
						{
							hash(member.Name);
							MethodBase method = member as MethodBase;
							if (method != null)
							{
								scanLiterals(method);
							}
						}
					}
				}
			}
		}
	
		/// <summary>
		/// Registers the strings the method loads (ldstr, 0x72, with a user-string token 0x70xxxxxx). A byte read
		/// wrongly as ldstr at worst registers another literal under its own hash.
		/// </summary>
		static void scanLiterals(MethodBase method)
		{
			byte[] il;
			try
			{
				MethodBody body = method.GetMethodBody();
				il = body == null ? null : body.GetILAsByteArray();
			}
			catch (Exception)
			{
				return;
			}
			if (il == null)
			{
				return;
			}
			for (int i = 0; i + 4 < il.Length; i++)
			{
				if (il[i] != 0x72 || il[i + 4] != 0x70)
				{
					continue;
				}
				try
				{
					string s = method.Module.ResolveString(BitConverter.ToInt32(il, i + 1));
					if (s.Length > 0 && s.Length < 64)
					{
						hash(s);
					}
				}
				catch (Exception)
				{
				}
			}
		}
	}
}
