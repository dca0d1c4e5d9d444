/*
 * Holds four strings for an inbox entry: description, iconUrl, localeUrl and title. Each is read
 * unconditionally from a dynamic record, converted with Runtime.toString, fixed at construction
 * and exposed through a read-only property. NpcChainEntity creates this object only when its
 * record has an inbox key, so an entity's inbox may itself be null.
 */
using haxe.lang;
namespace lanvetor.rambo.defData{
	public class NpcChainEntity_inbox
	{
		public    NpcChainEntity_inbox(object value)
		{
			this._description = Runtime.toString(Runtime.getField(value, "description", 1595738364, true));
			this._iconUrl = Runtime.toString(Runtime.getField(value, "iconUrl", 1444097398, true));
			this._localeUrl = Runtime.toString(Runtime.getField(value, "localeUrl", 443337461, true));
			this._title = Runtime.toString(Runtime.getField(value, "title", 272307608, true));
		}
		
		
		public     string title
		{
			get{ return this._get_title(); }
		}
		
		
		public     string localeUrl
		{
			get{ return this._get_localeUrl(); }
		}
		
		
		public     string iconUrl
		{
			get{ return this._get_iconUrl(); }
		}
		
		
		public     string description
		{
			get{ return this._get_description(); }
		}
		
		
		 protected   string _description;
		
		 protected   string _iconUrl;
		
		 protected   string _localeUrl;
		
		 protected   string _title;
		
		
		 protected   string _get_description()
		{
			return this._description;
		}
		
		
		 protected   string _get_iconUrl()
		{
			return this._iconUrl;
		}
		
		
		 protected   string _get_localeUrl()
		{
			return this._localeUrl;
		}
		
		
		 protected   string _get_title()
		{
			return this._title;
		}
		
	}
}
