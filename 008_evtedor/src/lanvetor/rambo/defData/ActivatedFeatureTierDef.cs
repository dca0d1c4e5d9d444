/*
 * Reads three text values, descriptionText, icon and tooltipText, from a dynamic Haxe object. All
 * three are read without a presence check, and the result is a read-only object whose getters
 * return the stored strings unchanged.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
    public class ActivatedFeatureTierDef
    {
        /// <summary>
        /// This class has no presence checks, unlike its optional-key siblings. Each value is
        /// passed through Runtime.toString before it is stored.
        /// </summary>
        public ActivatedFeatureTierDef(object value)
        {
            this._descriptionText = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "descriptionText", 923676617, true));
            this._icon = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "icon", 1169352569, true));
            this._tooltipText = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "tooltipText", 1693311824, true));
        }

        
        protected string _descriptionText;
        
        protected string _icon;
        
        protected string _tooltipText;
        
        public string tooltipText
        {
            get
            {
                return this._get_tooltipText();
            }
            
        }
        
        
        public string icon
        {
            get
            {
                return this._get_icon();
            }
            
        }
        
        
        public string descriptionText
        {
            get
            {
                return this._get_descriptionText();
            }
            
        }
        
        
        protected string _get_descriptionText()
        {
            return this._descriptionText;
        }
        
        
        protected string _get_icon()
        {
            return this._icon;
        }
        
        
        protected string _get_tooltipText()
        {
            return this._tooltipText;
        }
        
    }
}
