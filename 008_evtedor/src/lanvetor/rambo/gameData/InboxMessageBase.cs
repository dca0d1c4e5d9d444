/*
 * Holds the shared fields of an inbox message, built once from a dynamic source object and then
 * updated field by field through Dispatch. Each field has a protected backing field, a protected
 * getter that the public property reads through, and a Changed event raised right after Dispatch
 * writes the field. Dispatch takes a stack of path segments with the field name on top: scalar
 * fields take the value directly, reward passes the remaining segments on to its InboxReward, and
 * unknown names are put back. InboxMessage calls this Dispatch first and pops the same name again
 * only when it returns false, so the two classes must not share field names.
 */
namespace lanvetor.rambo.gameData;

/// <summary>
/// Common fields of an inbox message. description, id and title are always read; the rest are
/// optional and stay null when absent.
/// </summary>
public class InboxMessageBase : global::lanvetor.rambo.gameData.IDispatcher
{
    protected string _description;
    public string description => _get_description();
    /// <summary>
    /// Each public property in this class reads through a protected getter like this one, and
    /// nothing in the shown code overrides any of them.
    /// </summary>
    protected string _get_description()
    {
        return _description;
    }
    /// <summary>
    /// Raised only by Dispatch, after _description has been assigned, so a handler that reads
    /// description sees the new value; the constructor raises no events.
    /// </summary>
    public event System.Action<string> descriptionChanged;
    protected string _externalUrl;
    public string externalUrl => _get_externalUrl();
    protected string _get_externalUrl()
    {
        return _externalUrl;
    }
    public event System.Action<string> externalUrlChanged;
    protected string _iconAsset;
    public string iconAsset => _get_iconAsset();
    protected string _get_iconAsset()
    {
        return _iconAsset;
    }
    public event System.Action<string> iconAssetChanged;
    protected string _iconUrl;
    public string iconUrl => _get_iconUrl();
    protected string _get_iconUrl()
    {
        return _iconUrl;
    }
    public event System.Action<string> iconUrlChanged;
    protected string _id;
    public string id => _get_id();
    protected string _get_id()
    {
        return _id;
    }
    public event System.Action<string> idChanged;
    protected string _localeUrl;
    public string localeUrl => _get_localeUrl();
    protected string _get_localeUrl()
    {
        return _localeUrl;
    }
    public event System.Action<string> localeUrlChanged;
    /// <summary>
    /// Stored exactly as received; nothing in this class filters or compares messages by platform,
    /// type or version.
    /// </summary>
    protected string _platform;
    public string platform => _get_platform();
    protected string _get_platform()
    {
        return _platform;
    }
    public event System.Action<string> platformChanged;
    /// <summary>
    /// The only field that holds a nested dispatcher: a direct change replaces the whole object,
    /// while a change with a child path mutates the current object in place.
    /// </summary>
    protected InboxReward _reward;
    public InboxReward reward => _get_reward();
    protected InboxReward _get_reward()
    {
        return _reward;
    }
    public event System.Action<InboxReward> rewardChanged;
    /// <summary>
    /// Because this is nullable, code that reads showForced.Value without first checking HasValue
    /// throws InvalidOperationException when the source never sent the field.
    /// </summary>
    protected System.Nullable<bool> _showForced;
    public System.Nullable<bool> showForced => _get_showForced();
    protected System.Nullable<bool> _get_showForced()
    {
        return _showForced;
    }
    public event System.Action<System.Nullable<bool>> showForcedChanged;
    protected string _title;
    public string title => _get_title();
    protected string _get_title()
    {
        return _title;
    }
    public event System.Action<string> titleChanged;
    protected string _type;
    public string type => _get_type();
    protected string _get_type()
    {
        return _type;
    }
    public event System.Action<string> typeChanged;
    protected string _typeValueId;
    public string typeValueId => _get_typeValueId();
    protected string _get_typeValueId()
    {
        return _typeValueId;
    }
    public event System.Action<string> typeValueIdChanged;
    /// <summary>
    /// versionEnd and versionStart are kept as plain strings; no parsing, ordering or range check
    /// happens here.
    /// </summary>
    protected string _versionEnd;
    public string versionEnd => _get_versionEnd();
    protected string _get_versionEnd()
    {
        return _versionEnd;
    }
    public event System.Action<string> versionEndChanged;
    protected string _versionStart;
    public string versionStart => _get_versionStart();
    protected string _get_versionStart()
    {
        return _versionStart;
    }
    public event System.Action<string> versionStartChanged;
    /// <summary>
    /// Handles one path segment per call. Unknown names are pushed back and false returned so a
    /// subclass can try them.
    /// </summary>
    public virtual bool Dispatch(System.Collections.Generic.Stack<string> path, object value)
    {
        // child is true when more segments lie beneath the popped name. Example: a stack with
        // "reward" on top of "x" gives name "reward" and child true and reaches the nested reward,
        // while a stack holding only "title" gives child false and a plain replacement.
        var name = path.Pop();
        var child = path.Count > 0;
        switch (name)
        {
            case "description":
            {
                if(!child)
                {
                    // Unlike the optional fields, no null check is made here before conversion.
                    _description = haxe.lang.Runtime.toString(value);
                    if(descriptionChanged != null)
                        descriptionChanged(_description);
                }
                else
                {
                    // Throwing here, instead of returning false, means a known name followed by
                    // extra segments stops the whole dispatch; InboxMessage never gets a chance to
                    // handle that path.
                    throw new System.Exception("Invalid change dispatch: " + "description");
                }
                break;
            }
            case "externalUrl":
            {
                if(!child)
                {
                    // Optional strings keep null as null so a change can clear them.
                    _externalUrl = value == null ? null : haxe.lang.Runtime.toString(value);
                    if(externalUrlChanged != null)
                        externalUrlChanged(_externalUrl);
                }
                else
                {
                    throw new System.Exception("Invalid change dispatch: " + "externalUrl");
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
            case "iconUrl":
            {
                if(!child)
                {
                    _iconUrl = value == null ? null : haxe.lang.Runtime.toString(value);
                    if(iconUrlChanged != null)
                        iconUrlChanged(_iconUrl);
                }
                else
                {
                    throw new System.Exception("Invalid change dispatch: " + "iconUrl");
                }
                break;
            }
            case "id":
            {
                if(!child)
                {
                    // Like description and title, id has no null guard; these are the three fields
                    // the constructor reads without checking that they are present.
                    _id = haxe.lang.Runtime.toString(value);
                    if(idChanged != null)
                        idChanged(_id);
                }
                else
                {
                    throw new System.Exception("Invalid change dispatch: " + "id");
                }
                break;
            }
            case "localeUrl":
            {
                if(!child)
                {
                    _localeUrl = value == null ? null : haxe.lang.Runtime.toString(value);
                    if(localeUrlChanged != null)
                        localeUrlChanged(_localeUrl);
                }
                else
                {
                    throw new System.Exception("Invalid change dispatch: " + "localeUrl");
                }
                break;
            }
            case "platform":
            {
                if(!child)
                {
                    _platform = value == null ? null : haxe.lang.Runtime.toString(value);
                    if(platformChanged != null)
                        platformChanged(_platform);
                }
                else
                {
                    throw new System.Exception("Invalid change dispatch: " + "platform");
                }
                break;
            }
            case "reward":
            {
                if(!child)
                {
                    // Each direct change builds a new InboxReward from value, so a handler that
                    // kept the previous reward now holds a detached object that later nested
                    // changes will not reach.
                    _reward = value == null ? null : new InboxReward(value);
                    if(rewardChanged != null)
                        rewardChanged(_reward);
                }
                else
                {
                    // Nested reward changes modify the existing reward without rewardChanged; a
                    // null reward makes this throw.
                    reward.Dispatch(path, value);
                }
                break;
            }
            case "showForced":
            {
                if(!child)
                {
                    // Null clears the flag; any other value is converted to bool, so showForced
                    // has three states: unset, true, false.
                    _showForced = value == null ? null : (System.Nullable<bool>)haxe.lang.Runtime.toBool(value);
                    if(showForcedChanged != null)
                        showForcedChanged(_showForced);
                }
                else
                {
                    // Each scalar field rejects child paths with an exception naming the field.
                    throw new System.Exception("Invalid change dispatch: " + "showForced");
                }
                break;
            }
            case "title":
            {
                if(!child)
                {
                    // title is converted without a null check, matching its required read in the
                    // constructor.
                    _title = haxe.lang.Runtime.toString(value);
                    if(titleChanged != null)
                        titleChanged(_title);
                }
                else
                {
                    throw new System.Exception("Invalid change dispatch: " + "title");
                }
                break;
            }
            case "type":
            {
                if(!child)
                {
                    // type and typeValueId are changed independently of each other; a dispatch to
                    // one leaves the other as it was.
                    _type = value == null ? null : haxe.lang.Runtime.toString(value);
                    if(typeChanged != null)
                        typeChanged(_type);
                }
                else
                {
                    throw new System.Exception("Invalid change dispatch: " + "type");
                }
                break;
            }
            case "typeValueId":
            {
                if(!child)
                {
                    _typeValueId = value == null ? null : haxe.lang.Runtime.toString(value);
                    if(typeValueIdChanged != null)
                        typeValueIdChanged(_typeValueId);
                }
                else
                {
                    throw new System.Exception("Invalid change dispatch: " + "typeValueId");
                }
                break;
            }
            case "versionEnd":
            {
                if(!child)
                {
                    _versionEnd = value == null ? null : haxe.lang.Runtime.toString(value);
                    if(versionEndChanged != null)
                        versionEndChanged(_versionEnd);
                }
                else
                {
                    throw new System.Exception("Invalid change dispatch: " + "versionEnd");
                }
                break;
            }
            case "versionStart":
            {
                if(!child)
                {
                    _versionStart = value == null ? null : haxe.lang.Runtime.toString(value);
                    if(versionStartChanged != null)
                        versionStartChanged(_versionStart);
                }
                else
                {
                    throw new System.Exception("Invalid change dispatch: " + "versionStart");
                }
                break;
            }
            default:
            // The name goes back on the stack so it is exactly as it was on entry; InboxMessage
            // relies on this, because after a false return it pops the same name and tries its own
            // fields.
            path.Push(name);
            return false;
        }
        // True means the segment was handled here, or, for reward with a child path, passed to the
        // nested dispatcher without raising rewardChanged.
        return true;
    }
    /// <summary>
    /// Required fields are fetched directly; optional ones are guarded by hasField so absent keys
    /// leave null.
    /// </summary>
    public InboxMessageBase(object value)
    {
        // description, id and title have no hasField guard; their values are converted straight
        // from what getField returns, unlike every other field here.
        _description = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "description", 1595738364, true));
        if(haxe.root.Reflect.hasField(value, "externalUrl"))
        {
            _externalUrl = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "externalUrl", 1111876068, true));
        }
        if(haxe.root.Reflect.hasField(value, "iconAsset"))
        {
            _iconAsset = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "iconAsset", 1610431415, true));
        }
        if(haxe.root.Reflect.hasField(value, "iconUrl"))
        {
            _iconUrl = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "iconUrl", 1444097398, true));
        }
        // Each read is independent of the others, so the order of these statements has no effect
        // on the result.
        _id = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "id", 23515, true));
        if(haxe.root.Reflect.hasField(value, "localeUrl"))
        {
            _localeUrl = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "localeUrl", 443337461, true));
        }
        if(haxe.root.Reflect.hasField(value, "platform"))
        {
            _platform = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "platform", 1744417459, true));
        }
        if(haxe.root.Reflect.hasField(value, "reward"))
        {
            // The InboxReward built here is the object that later nested dispatches under "reward"
            // update in place.
            _reward = new InboxReward(haxe.lang.Runtime.getField(value, "reward", 186260335, true));
        }
        if(haxe.root.Reflect.hasField(value, "showForced"))
        {
            // Present values become true or false; only a missing field leaves this null.
            _showForced = (System.Nullable<bool>)haxe.lang.Runtime.toBool(haxe.lang.Runtime.getField(value, "showForced", 1727766774, true));
        }
        // title is the last required read; every field after it is guarded and stays null when the
        // key is absent.
        _title = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "title", 272307608, true));
        if(haxe.root.Reflect.hasField(value, "type"))
        {
            _type = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "type", 1292432058, true));
        }
        if(haxe.root.Reflect.hasField(value, "typeValueId"))
        {
            _typeValueId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "typeValueId", 1614650898, true));
        }
        if(haxe.root.Reflect.hasField(value, "versionEnd"))
        {
            _versionEnd = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "versionEnd", 805983139, true));
        }
        if(haxe.root.Reflect.hasField(value, "versionStart"))
        {
            _versionStart = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "versionStart", 429016618, true));
        }
    }
    private static System.Collections.Generic.Dictionary<string, int> __hx_string_hash0;
}
