/*
 * Computes the perk bonus a player's clan perk trees grant for one effect id. clanPerkTrees maps
 * each tree id to an object that maps pack ids to grades. getValue reads each tree's definition
 * from DefStorage and keeps the packs whose perkEffectId the PerkIdProvider maps to the requested
 * id. For each kept pack it adds gradeIncValue times the grade plus one. getSourceValueMap returns
 * the total under the key Clan, and the float-typed runtime accessors let clanPerkTrees be written
 * and read as a number.
 */
using haxe.root;


namespace evtedor.modules.perks {
	public class ClanPerksProvider : global::evtedor.modules.perks.PerkProviderBase, global::haxe.lang.IHxObject, global::evtedor.modules.perks.IPerksProvider {
		
		public ClanPerksProvider(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		public ClanPerksProvider(global::evtedor.core.DefStorage defs, object clanPerkTrees, PerkIdProvider idsProvider) : base(global::haxe.lang.EmptyObject.EMPTY) {
			global::evtedor.modules.perks.ClanPerksProvider.__hx_ctor_rambo_modules_perks_ClanPerksProvider(this, defs, clanPerkTrees, idsProvider);
		}
		
		
		/// <summary>
		/// The base constructor is called last and also receives idsProvider.
		/// </summary>
		protected static void __hx_ctor_rambo_modules_perks_ClanPerksProvider(global::evtedor.modules.perks.ClanPerksProvider __hx_this, global::evtedor.core.DefStorage defs, object clanPerkTrees, PerkIdProvider idsProvider) {
			__hx_this.defs = defs;
			__hx_this.clanPerkTrees = clanPerkTrees;
			__hx_this.idsProvider = idsProvider;
			__hx_this.defs = defs;
			__hx_this.clanPerkTrees = clanPerkTrees;
			__hx_this.idsProvider = idsProvider;
			global::evtedor.modules.perks.PerkProviderBase.__hx_ctor_rambo_modules_perks_PerkProviderBase(__hx_this, idsProvider);
		}
		
		
		public override double getValue(string effectId) {
			double playerPerk = 0;
			// No tree data means no clan bonus, so the result is 0.
			if ((this.clanPerkTrees == null)) {
				return playerPerk;
			}
			object tmp = this.clanPerkTrees;
			if ((tmp != null)) {
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/perks/ClanPerksProvider.hx:24: characters 35-55)");
			}
			{
				int _g = 0;
				global::haxe.root.Array<object> _g1 = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(tmp);
				while (( _g < _g1.length )) {
					string clanPerkTreeId = global::haxe.lang.Runtime.toString(_g1.__get(_g));
					 ++_g;
					object tmp1 = global::haxe.root.Reflect.field(tmp, clanPerkTreeId);
					// Every tree id in the player data must have a clanPerksTrees definition, or
					// the call throws.
					object tmp2 = this.defs._get(new global::haxe.root.Array<object>(new object[]{"clanPerksTrees", clanPerkTreeId}));
					object tmp3;
					if ((tmp2 != null)) {
						tmp3 = tmp2;
					}
					else {
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/perks/ClanPerksProvider.hx:27: characters 27-70)");
					}
					{
						int _g2 = 0;
						global::haxe.root.Array<object> _g3 = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(tmp1);
						while (( _g2 < _g3.length )) {
							string clanPerkPackId = global::haxe.lang.Runtime.toString(_g3.__get(_g2));
							 ++_g2;
							// The pack definition comes from the tree definition's packs, using
							// the same pack id the player data uses.
							object clanPerkPack = global::haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(tmp3, "packs", 1028269946, true), clanPerkPackId);
							// Packs whose mapped effect ids do not include the requested one
							// contribute nothing.
							if (( this.idsProvider.getEffectIds(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(clanPerkPack, "perkEffectId", 358508506, true))).indexOf(effectId, default(global::haxe.lang.Null<int>)) < 0 )) {
								continue;
							}
							// The stored grade is offset by one, so grade 0 already counts once.
							// Example: gradeIncValue 0.5 with grade 2 adds 0.5 × 3 = 1.5, and two
							// such packs in different trees give 3.
							playerPerk += ( global::haxe.lang.Runtime.getField_f(clanPerkPack, "gradeIncValue", 170093994, true) * global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.plus(global::haxe.root.Reflect.field(tmp1, clanPerkPackId), 1)) );
						}
					}
				}
			}
			return playerPerk;
		}
		
		
		/// <summary>
		/// A new object is built on each call, holding only the Clan entry.
		/// </summary>
		public override object getSourceValueMap(string effectId) {
			object value = new global::haxe.lang.DynamicObject(new int[0], new object[0], new int[0], new double[0]);
			global::haxe.root.Reflect.setField(value, "Clan", this.getValue(effectId));
			return value;
		}
		
		
		/// <summary>
		/// A number written through the float path is stored boxed in clanPerkTrees.
		/// </summary>
		public override double __hx_setField_f(string field, int hash, double @value, bool handleProperties) {
			switch (hash) {
				case 484395729:
				{
					this.clanPerkTrees = @value;
					return @value;
				}
				
				
				default:
				{
					return base.__hx_setField_f(field, hash, @value, handleProperties);
				}
				
			}
		}
		
		
		/// <summary>
		/// Object writes replace clanPerkTrees or defs. Other hashes go to the base class.
		/// </summary>
		public override object __hx_setField(string field, int hash, object @value, bool handleProperties) {
			switch (hash) {
				case 484395729:
				{
					this.clanPerkTrees = @value;
					return @value;
				}
				
				
				case 1114002190:
				{
					this.defs = ((global::evtedor.core.DefStorage) (@value) );
					return @value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, @value, handleProperties);
				}
				
			}
		}
		
		
		/// <summary>
		/// Runtime field reads return the fields. Two hashes return getSourceValueMap or getValue
		/// as Closures bound to this instance.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 1918414556:
				{
					return ( (global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "getSourceValueMap", 1918414556)) );
				}
				
				
				case 294620923:
				{
					return ( (global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "getValue", 294620923)) );
				}
				
				
				case 484395729:
				{
					return this.clanPerkTrees;
				}
				
				
				case 1114002190:
				{
					return this.defs;
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
		}
		
		
		/// <summary>
		/// Reading through the float path converts the stored object to a double.
		/// </summary>
		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
			switch (hash) {
				case 484395729:
				{
					return global::haxe.lang.Runtime.toDouble(this.clanPerkTrees);
				}
				
				
				default:
				{
					return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
				
			}
		}
		
		
		public override void __hx_getFields(global::haxe.root.Array<object> baseArr) {
			baseArr.push("clanPerkTrees");
			baseArr.push("defs");
			base.__hx_getFields(baseArr);
		}
		
		
		public global::evtedor.core.DefStorage defs;
		
		/// <summary>
		/// Tree id to pack id to grade, in the shape getValue reads. It may be null.
		/// </summary>
		public object clanPerkTrees;

	}
}
