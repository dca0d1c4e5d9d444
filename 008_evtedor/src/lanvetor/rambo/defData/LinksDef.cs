/*
 * Copies three link strings out of a dynamic Haxe object into private fields and exposes them as
 * read-only properties, each of which forwards to a protected getter.
 */
namespace lanvetor.rambo.defData;

public partial class LinksDef {
	protected string _androidStoreUrl;
	protected string _faqUrl;
	protected string _iosStoreUrl;
	/// <summary>
	/// The constructor is the only place these fields are assigned, and the properties below have
	/// no setters, so a LinksDef keeps the values it was built with.
	/// </summary>
	public LinksDef(object value) {
		this._androidStoreUrl = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "androidStoreUrl", 1894600797, true));
		this._faqUrl = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "faqUrl", 1832325689, true));
		this._iosStoreUrl = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "iosStoreUrl", 693735675, true));
	}
	protected string _get_androidStoreUrl() {
		return this._androidStoreUrl;
	}
	protected string _get_faqUrl() {
		return this._faqUrl;
	}
	protected string _get_iosStoreUrl() {
		return this._iosStoreUrl;
	}
	public string iosStoreUrl {
		get {
			return this._get_iosStoreUrl();
		}
	}
	public string faqUrl {
		get {
			return this._get_faqUrl();
		}
	}
	public string androidStoreUrl {
		get {
			return this._get_androidStoreUrl();
		}
	}
}
