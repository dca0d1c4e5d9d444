/*
 * Holds a group number and a map from integer keys to string arrays, built from a dynamic object
 * and then kept current by path-based change dispatches. The constructor reads both fields once.
 * After that, Dispatch pops one path segment and either replaces the matching field and raises its
 * event, or, for a deeper path into the map, hands the rest of the path to the map. A segment it
 * does not recognise is pushed back and false is returned, so a caller can try another handler
 * with the path unchanged.
 */
namespace lanvetor.rambo.gameData;

public class HeroCellRewardAbilitiesRecord : global::lanvetor.rambo.gameData.IDispatcher
{
    protected int _currentGroup;
    public int currentGroup => _get_currentGroup();
    protected int _get_currentGroup()
    {
        return _currentGroup;
    }
    public event System.Action<int> currentGroupChanged;
    protected DispatchingDictionary<int, string[], string[]> _rewardsTaken;
    public DispatchingDictionary<int, string[], string[]> rewardsTaken => _get_rewardsTaken();
    protected DispatchingDictionary<int, string[], string[]> _get_rewardsTaken()
    {
        return _rewardsTaken;
    }
    public event System.Action<DispatchingDictionary<int, string[], string[]>> rewardsTakenChanged;
    /// <summary>
    /// The top of the stack is the segment for this level, and whatever remains below it addresses
    /// something inside that field. For a stack holding "rewardsTaken" above "5", the pop leaves
    /// one entry, child is true, and the map receives a stack holding just "5".
    /// </summary>
    public virtual bool Dispatch(System.Collections.Generic.Stack<string> path, object value)
    {
        var name = path.Pop();
        var child = path.Count > 0;
        switch (name)
        {
            case "currentGroup":
            {
                if(!child)
                {
                    // A plain int cannot take a nested path, so a longer path here throws below.
                    _currentGroup = haxe.lang.Runtime.toInt(value);
                    if(currentGroupChanged != null)
                        currentGroupChanged(_currentGroup);
                }
                else
                {
                    throw new System.Exception("Invalid change dispatch: " + "currentGroup");
                }
                break;
            }
            case "rewardsTaken":
            {
                if(!child)
                {
                    // A whole-map dispatch builds a new dictionary from the raw value, and null
                    // clears it. Keys arrive as strings and are parsed, so "5" becomes 5.
                    _rewardsTaken = value == null ? null : new DispatchingDictionary<int, string[], string[]>((k) => haxe.lang.Runtime.toInt(haxe.root.Std.parseInt(k)), (v) =>
                    {
                        var _values = (haxe.root.Array)v;
                        var _length = _values.length;
                        var _convertedValues = new string[_length];
                        // Copies from the last index down: a length of 3 fills slots 2, 1 and 0,
                        // giving a string[] in the same order as the source array.
                        while(_length-- > 0)
                            _convertedValues[_length] = haxe.lang.Runtime.toString(_values.__get(_length));
                        return _convertedValues;
                    }, value);
                    if(rewardsTakenChanged != null)
                        rewardsTakenChanged(_rewardsTaken);
                }
                else
                {
                    // Needs a map to exist already. The map's own return value is not checked, so
                    // this case reports true.
                    rewardsTaken.Dispatch(path, value);
                }
                break;
            }
            default:
            // Restores the popped segment so the stack is exactly as it arrived.
            path.Push(name);
            return false;
        }
        return true;
    }
    public HeroCellRewardAbilitiesRecord(object value)
    {
        // The stored number is cast to int, which drops any fraction.
        _currentGroup = (int)haxe.lang.Runtime.getField_f(value, "currentGroup", 1627428934, true);
        // The map is optional. When the field is absent it stays null until a whole-map dispatch
        // sets it.
        if(haxe.root.Reflect.hasField(value, "rewardsTaken"))
        {
            _rewardsTaken = new DispatchingDictionary<int, string[], string[]>((k) => haxe.lang.Runtime.toInt(haxe.root.Std.parseInt(k)), (v) =>
            {
                var _values = (haxe.root.Array)v;
                var _length = _values.length;
                var _convertedValues = new string[_length];
                while(_length-- > 0)
                    _convertedValues[_length] = haxe.lang.Runtime.toString(_values.__get(_length));
                return _convertedValues;
            }, haxe.lang.Runtime.getField(value, "rewardsTaken", 1058098563, true));
        }
    }
    private static System.Collections.Generic.Dictionary<string, int> __hx_string_hash0;
}
