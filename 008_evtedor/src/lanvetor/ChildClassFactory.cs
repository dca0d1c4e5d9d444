namespace lanvetor {
	/// <summary>
	/// Builds client data objects from a type name. Some definition and game-data classes are
	/// redirected to subclasses named in the two static tables.
	/// </summary>
	public class ChildClassFactory {
		
		
		/// <summary>
		/// Keys look like "MapItemDef.&lt;type&gt;" or "GlobalMapCellDef.&lt;type&gt;". Values are
		/// class names in the same namespace as the base class.
		/// </summary>
		public static object typeToDef;
		
		/// <summary>
		/// Keys look like "MapItem.&lt;defId&gt;" or "GlobalMapCell.&lt;cellId&gt;". Values are
		/// class names in the gameData namespace.
		/// </summary>
		public static object defIdToData;
		
		/// <summary>
		/// The data classes of the cells whose def class has one of its own.
		/// </summary>
		static readonly global::System.Collections.Generic.Dictionary<string, string> cellDataClasses = new global::System.Collections.Generic.Dictionary<string, string> {
			{"GlobalMapCellMineDef", "MineMapCell"}, {"GlobalMapCellNpcChainDef", "NpcChainMapCell"}, {"GlobalMapCellInformersBaseDef", "InformersMapCell"},
			{"GlobalMapCellClanBaseDef", "CarrierMapCell"}, {"GlobalMapCellTemporaryBuffDef", "TemporaryBuffCell"},
		};
		
		public ChildClassFactory() {
		}
		
		/// <summary>
		/// The class name when the folder holds such a class, else null (the base class is kept).
		/// </summary>
		static string existing(string typeFolder, string className) {
			if (( ( className == default(string) ) || global::haxe.lang.Runtime.typeEq(global::System.Type.GetType(( ( typeFolder + "." ) + className )), null) )) {
				return null;
			}
			
			return className;
		}
		
		/// <summary>
		/// typePath is split at its last dot into namespace and class. For example,
		/// "lanvetor.rambo.gameData.MapItem" becomes "lanvetor.rambo.gameData" and "MapItem".
		/// </summary>
		public static T create<T>(string typePath, object value) {
			unchecked {
				#line 16 "src/lanvetor/ChildClassFactory.hx"
				int lastDot = global::haxe.lang.StringExt.lastIndexOf(typePath, ".", null);
				#line 17 "src/lanvetor/ChildClassFactory.hx"
				string typeFolder = global::haxe.lang.StringExt.substr(typePath, 0, ((object) (lastDot) ));
				#line 18 "src/lanvetor/ChildClassFactory.hx"
				string className = global::haxe.lang.StringExt.substr(typePath, ( lastDot + 1 ), null);
				#line 29 "src/lanvetor/ChildClassFactory.hx"
				switch (typeFolder) {
					case "lanvetor.rambo.defData":
					{
						#line 83 "src/lanvetor/ChildClassFactory.hx"
						switch (className) {
							case "GlobalMapCellDef":
							case "MapItemDef":
							{
								#line 87 "src/lanvetor/ChildClassFactory.hx"
								string type = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "type", 1292432058, false));
								#line 88 "src/lanvetor/ChildClassFactory.hx"
								string overriddenClassName = global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.field(typeToDef, ( ( className + "." ) + type )));
								#line 89 "src/lanvetor/ChildClassFactory.hx"
								if (( overriddenClassName == default(string) )) {
									// With no table entry, the def class the rules' CastTools names for
									// the type (the defs' registry, else "mine" -> MineDef, a cell's
									// "mine" -> GlobalMapCellMineDef), when that class is here.
									overriddenClassName = global::lanvetor.ChildClassFactory.existing(typeFolder, global::evtedor.CastTools.defClassOf(className, type, ( ( className == "GlobalMapCellDef" ) ? ("GlobalMapCell") : ("") )));
								}
								
								if (( overriddenClassName != default(string) )) {
									#line 90 "src/lanvetor/ChildClassFactory.hx"
									// Only the folder is kept from the original path; an override
									// replaces the class name alone.
									typePath = ( ( typeFolder + "." ) + overriddenClassName );
								}
								break;
							}
							
							
							default:
							{
								break;
							}
							
						}
						break;
					}
					
					
					case "lanvetor.rambo.gameData":
					{
						#line 130 "src/lanvetor/ChildClassFactory.hx"
						switch (className) {
							case "GlobalMapCell":
							case "MapItem":
							{
								#line 134 "src/lanvetor/ChildClassFactory.hx"
								// GlobalMapCell is keyed by its cellId; MapItem is keyed by its
								// defId.
								string defId = global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.field(value, ( ( className == "GlobalMapCell" ) ? ("cellId") : ("defId") )));
								#line 136 "src/lanvetor/ChildClassFactory.hx"
								string overriddenClassName = global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.field(defIdToData, ( ( className + "." ) + defId )));
								if (( ( overriddenClassName == default(string) ) && ( className == "MapItem" ) )) {
									// With no table entry, a map item's data class is named after its
									// def class (WorkshopDef -> Workshop), when that class is here.
									string defClassName = global::evtedor.CastTools.defClassOf("MapItemDef", defId, "");
									if (( ( defClassName != default(string) ) && defClassName.EndsWith("Def") )) {
										overriddenClassName = global::lanvetor.ChildClassFactory.existing(typeFolder, defClassName.Substring(0, ( defClassName.Length - 3 )));
									}
									
								}
								
								if (( ( overriddenClassName == default(string) ) && ( className == "GlobalMapCell" ) )) {
									// With no table entry, a cell's data class is the one its def class
									// (as the rules' CastTools names it) stands for.
									cellDataClasses.TryGetValue(( global::evtedor.CastTools.cellDefClassOf(value) ?? "" ), out overriddenClassName);
								}
								
								#line 137 "src/lanvetor/ChildClassFactory.hx"
								if (( overriddenClassName != default(string) )) {
									#line 138 "src/lanvetor/ChildClassFactory.hx"
									typePath = ( ( typeFolder + "." ) + overriddenClassName );
								}
								break;
							}
							
							
							default:
							{
								break;
							}
							
						}
						break;
					}
					
					
					default:
					{
						break;
					}
					
				}
				#line 145 "src/lanvetor/ChildClassFactory.hx"
				// Without an assembly-qualified name, Type.GetType searches only the calling
				// assembly and mscorlib. Overriding classes must therefore live there.
				global::System.Type type1 = global::System.Type.GetType(typePath);
				#line 147 "src/lanvetor/ChildClassFactory.hx"
				// No fallback to the base class is tried when an override names a type that cannot
				// be found.
				if (global::haxe.lang.Runtime.typeEq(type1, null)) {
					#line 148 "src/lanvetor/ChildClassFactory.hx"
					throw global::haxe.lang.HaxeException.wrap(( ( "Client class " + typePath ) + " not found. Probably old defs." ));
				}
				#line 151 "src/lanvetor/ChildClassFactory.hx"
				// The class needs a public constructor that takes the single value argument, or
				// CreateInstance throws MissingMethodException. A class not assignable to T fails
				// the cast.
				return ((T) (global::System.Activator.CreateInstance(type1, new object[]{value})) );
			}
		}
		
	}
}
