/*
 * Carries a definition id and an optional boost, read from a dynamic object and kept in step with
 * later path dispatches. Whole-field dispatches replace a value and raise its event. Nested paths
 * under boost are forwarded to the current boost object, and unknown names are pushed back with
 * false returned.
 */
namespace lanvetor.rambo.gameData;

public class HeroReward : global::lanvetor.rambo.gameData.IDispatcher
{
    protected lanvetor.rambo.defData.HeroBoostData _boost;
    public lanvetor.rambo.defData.HeroBoostData boost => _get_boost();
    protected lanvetor.rambo.defData.HeroBoostData _get_boost()
    {
        return _boost;
    }
    public event System.Action<lanvetor.rambo.defData.HeroBoostData> boostChanged;
    protected string _defId;
    public string defId => _get_defId();
    protected string _get_defId()
    {
        return _defId;
    }
    public event System.Action<string> defIdChanged;
    public virtual bool Dispatch(System.Collections.Generic.Stack<string> path, object value)
    {
        var name = path.Pop();
        var child = path.Count > 0;
        switch (name)
        {
            case "boost":
            {
                if(!child)
                {
                    // Null removes the boost. Any other value is wrapped in a fresh boost object,
                    // which detaches listeners on the old one.
                    _boost = value == null ? null : new lanvetor.rambo.defData.HeroBoostData(value);
                    if(boostChanged != null)
                        boostChanged(_boost);
                }
                else
                {
                    // Only reached with segments left, which the boost object consumes, and it
                    // needs a boost to be present.
                    boost.Dispatch(path, value);
                }
                break;
            }
            case "defId":
            {
                if(!child)
                {
                    // Unlike the optional string fields elsewhere, defId has no null check before
                    // conversion.
                    _defId = haxe.lang.Runtime.toString(value);
                    if(defIdChanged != null)
                        defIdChanged(_defId);
                }
                else
                {
                    throw new System.Exception("Invalid change dispatch: " + "defId");
                }
                break;
            }
            default:
            path.Push(name);
            return false;
        }
        return true;
    }
    public HeroReward(object value)
    {
        if(haxe.root.Reflect.hasField(value, "boost"))
        {
            _boost = new lanvetor.rambo.defData.HeroBoostData(haxe.lang.Runtime.getField(value, "boost", 922232611, true));
        }
        // defId is read unconditionally, while boost is read only when the field is present.
        _defId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "defId", 1461859584, true));
    }
    private static System.Collections.Generic.Dictionary<string, int> __hx_string_hash0;
}
