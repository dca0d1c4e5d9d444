/*
 * Tracks whether renting is available, plus an optional waiting record, starting from a dynamic
 * object and then updated by path dispatches. A one-segment path replaces a field and raises its
 * event. A longer path under waitingData is passed down to the current waiting record, which
 * consumes the remaining segments.
 */
namespace lanvetor.rambo.gameData;

public class HeroRentData : global::lanvetor.rambo.gameData.IDispatcher
{
    protected bool _isAvailable;
    public bool isAvailable => _get_isAvailable();
    protected bool _get_isAvailable()
    {
        return _isAvailable;
    }
    public event System.Action<bool> isAvailableChanged;
    protected RentWaitingData _waitingData;
    public RentWaitingData waitingData => _get_waitingData();
    protected RentWaitingData _get_waitingData()
    {
        return _waitingData;
    }
    public event System.Action<RentWaitingData> waitingDataChanged;
    public virtual bool Dispatch(System.Collections.Generic.Stack<string> path, object value)
    {
        var name = path.Pop();
        var child = path.Count > 0;
        switch (name)
        {
            case "isAvailable":
            {
                if(!child)
                {
                    _isAvailable = haxe.lang.Runtime.toBool(value);
                    if(isAvailableChanged != null)
                        isAvailableChanged(_isAvailable);
                }
                else
                {
                    throw new System.Exception("Invalid change dispatch: " + "isAvailable");
                }
                break;
            }
            case "waitingData":
            {
                if(!child)
                {
                    // Replacing the field creates a new record, so handlers subscribed to the
                    // previous record's events stop receiving its updates. waitingDataChanged is
                    // how listeners learn of the new instance.
                    _waitingData = value == null ? null : new RentWaitingData(value);
                    if(waitingDataChanged != null)
                        waitingDataChanged(_waitingData);
                }
                else
                {
                    // Requires a waiting record to exist; while it is null a nested dispatch
                    // cannot be delivered.
                    waitingData.Dispatch(path, value);
                }
                break;
            }
            default:
            // Pushing the segment back leaves the stack unchanged for the caller on a miss.
            path.Push(name);
            return false;
        }
        return true;
    }
    public HeroRentData(object value)
    {
        _isAvailable = haxe.lang.Runtime.toBool(haxe.lang.Runtime.getField(value, "isAvailable", 1443106943, true));
        // Without the field, waitingData stays null until a dispatch supplies one.
        if(haxe.root.Reflect.hasField(value, "waitingData"))
        {
            _waitingData = new RentWaitingData(haxe.lang.Runtime.getField(value, "waitingData", 948745815, true));
        }
    }
    private static System.Collections.Generic.Dictionary<string, int> __hx_string_hash0;
}
