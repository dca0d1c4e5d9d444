namespace lanvetor.rambo.clanData {
	public class ClanWarResult_new_711__Fun_1 : global::haxe.lang.Function {
		
		public static global::lanvetor.rambo.clanData.ClanWarResult_new_711__Fun_1 __hx_current;
		
		public ClanWarResult_new_711__Fun_1() : base(1, 0) {
			
		}
		
		
		/// <summary>
		/// A key that arrives as a plain number is turned into its text first.
		/// </summary>
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			string k2 = __fn_dyn1 == global::haxe.lang.Runtime.undefined ? global::haxe.lang.Runtime.toString(__fn_float1) : global::haxe.lang.Runtime.toString(__fn_dyn1);
			return this.Delegate(k2);
		}
		
		
		/// <summary>
		/// Keys of the dictionary are its field names, kept as they are.
		/// </summary>
		public string Delegate(string k2) {
			return k2;
		}
		
	}
}
