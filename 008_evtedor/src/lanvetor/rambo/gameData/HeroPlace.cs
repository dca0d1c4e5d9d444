/*
 * Extends a map item with a hero id and an optional owner id, both read from a dynamic object at
 * construction and updated later through Dispatch. Dispatch lets the base class try the path first
 * and handles its own two fields only when the base declines, so both levels share one path stack.
 */
namespace lanvetor.rambo.gameData;

public class HeroPlace : MapItem, global::lanvetor.rambo.gameData.IDispatcher
{
    protected int _heroId;
    public int heroId => _get_heroId();
    protected int _get_heroId()
    {
        return _heroId;
    }
    public event System.Action<int> heroIdChanged;
    protected string _ownerId;
    public string ownerId => _get_ownerId();
    protected string _get_ownerId()
    {
        return _ownerId;
    }
    public event System.Action<string> ownerIdChanged;
    public override bool Dispatch(System.Collections.Generic.Stack<string> path, object value)
    {
        // Popping here assumes the base left the top segment in place when it returned false.
        if(base.Dispatch(path, value))
            return true;
        var name = path.Pop();
        var child = path.Count > 0;
        switch (name)
        {
            case "heroId":
            {
                if(!child)
                {
                    // Both fields are leaves: a longer path under either one throws instead of
                    // being applied.
                    _heroId = haxe.lang.Runtime.toInt(value);
                    if(heroIdChanged != null)
                        heroIdChanged(_heroId);
                }
                else
                {
                    throw new System.Exception("Invalid change dispatch: " + "heroId");
                }
                break;
            }
            case "ownerId":
            {
                if(!child)
                {
                    // A null value clears the owner id instead of being converted.
                    _ownerId = value == null ? null : haxe.lang.Runtime.toString(value);
                    if(ownerIdChanged != null)
                        ownerIdChanged(_ownerId);
                }
                else
                {
                    throw new System.Exception("Invalid change dispatch: " + "ownerId");
                }
                break;
            }
            default:
            path.Push(name);
            return false;
        }
        return true;
    }
    public HeroPlace(object value) : base(value)
    {
        _heroId = (int)haxe.lang.Runtime.getField_f(value, "heroId", 138734197, true);
        // The owner id stays null when the source object lacks it, while the hero id is read
        // unconditionally.
        if(haxe.root.Reflect.hasField(value, "ownerId"))
        {
            _ownerId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "ownerId", 896764654, true));
        }
    }
    private static System.Collections.Generic.Dictionary<string, int> __hx_string_hash0;
}
