/*
 * Holds three optional text fields (description, icon asset and title), each of which may be
 * absent from the source object and then stays null. The constructor copies whichever fields
 * exist. Dispatch afterwards replaces one field per one-segment path, raises that field's event
 * and returns true. Every field here is a leaf, so a longer path under any of them throws. An
 * unknown name is pushed back onto the stack with false returned, so another handler can take it.
 */
namespace lanvetor.rambo.gameData;

public class InboxMessageOverrides : global::lanvetor.rambo.gameData.IDispatcher
{
    protected string _description;
    public string description => _get_description();
    protected string _get_description()
    {
        return _description;
    }
    public event System.Action<string> descriptionChanged;
    protected string _iconAsset;
    public string iconAsset => _get_iconAsset();
    protected string _get_iconAsset()
    {
        return _iconAsset;
    }
    public event System.Action<string> iconAssetChanged;
    protected string _title;
    public string title => _get_title();
    protected string _get_title()
    {
        return _title;
    }
    public event System.Action<string> titleChanged;
    public virtual bool Dispatch(System.Collections.Generic.Stack<string> path, object value)
    {
        // Pop gives this level's segment, and child tells whether the path continues past it.
        var name = path.Pop();
        var child = path.Count > 0;
        switch (name)
        {
            case "description":
            {
                if(!child)
                {
                    // Each string case converts only non-null values, so sending null clears the
                    // field and the event carries null.
                    _description = value == null ? null : haxe.lang.Runtime.toString(value);
                    if(descriptionChanged != null)
                        descriptionChanged(_description);
                }
                else
                {
                    throw new System.Exception("Invalid change dispatch: " + "description");
                }
                break;
            }
            case "iconAsset":
            {
                if(!child)
                {
                    _iconAsset = value == null ? null : haxe.lang.Runtime.toString(value);
                    if(iconAssetChanged != null)
                        iconAssetChanged(_iconAsset);
                }
                else
                {
                    throw new System.Exception("Invalid change dispatch: " + "iconAsset");
                }
                break;
            }
            case "title":
            {
                if(!child)
                {
                    _title = value == null ? null : haxe.lang.Runtime.toString(value);
                    if(titleChanged != null)
                        titleChanged(_title);
                }
                else
                {
                    throw new System.Exception("Invalid change dispatch: " + "title");
                }
                break;
            }
            default:
            // Restoring the segment keeps the stack as the caller passed it.
            path.Push(name);
            return false;
        }
        return true;
    }
    public InboxMessageOverrides(object value)
    {
        // Each field is checked separately, so a source holding only a title leaves description
        // and iconAsset null.
        if(haxe.root.Reflect.hasField(value, "description"))
        {
            _description = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "description", 1595738364, true));
        }
        if(haxe.root.Reflect.hasField(value, "iconAsset"))
        {
            _iconAsset = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "iconAsset", 1610431415, true));
        }
        if(haxe.root.Reflect.hasField(value, "title"))
        {
            _title = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "title", 272307608, true));
        }
    }
    private static System.Collections.Generic.Dictionary<string, int> __hx_string_hash0;
}
