/*
 * Extends the inbox message base with a duration, a time and an optional offerwall sale. The
 * constructor reads all three from a dynamic object. Dispatch then gives the base class first
 * chance at each path and updates a scalar or replaces the sale on a one-segment path. It forwards
 * deeper sale paths to the existing sale, and on an unknown name it restores the segment and
 * returns false.
 */
namespace lanvetor.rambo.gameData;

public class InboxMessage : InboxMessageBase, global::lanvetor.rambo.gameData.IDispatcher
{
    protected double _duration;
    public double duration => _get_duration();
    protected double _get_duration()
    {
        return _duration;
    }
    public event System.Action<double> durationChanged;
    protected OfferwallSale _offerwallSale;
    public OfferwallSale offerwallSale => _get_offerwallSale();
    protected OfferwallSale _get_offerwallSale()
    {
        return _offerwallSale;
    }
    public event System.Action<OfferwallSale> offerwallSaleChanged;
    protected double _time;
    public double time => _get_time();
    protected double _get_time()
    {
        return _time;
    }
    public event System.Action<double> timeChanged;
    public override bool Dispatch(System.Collections.Generic.Stack<string> path, object value)
    {
        // When the base handles the segment, this level never sees it, so a base field of the same
        // name takes precedence.
        if(base.Dispatch(path, value))
            return true;
        var name = path.Pop();
        var child = path.Count > 0;
        switch (name)
        {
            case "duration":
            {
                if(!child)
                {
                    // Duration and time are stored as doubles without rounding.
                    _duration = haxe.lang.Runtime.toDouble(value);
                    if(durationChanged != null)
                        durationChanged(_duration);
                }
                else
                {
                    throw new System.Exception("Invalid change dispatch: " + "duration");
                }
                break;
            }
            case "offerwallSale":
            {
                if(!child)
                {
                    // Null clears the sale. Otherwise a new sale object replaces the old one, and
                    // the old one's subscribers are not carried over.
                    _offerwallSale = value == null ? null : new OfferwallSale(value);
                    if(offerwallSaleChanged != null)
                        offerwallSaleChanged(_offerwallSale);
                }
                else
                {
                    // Depends on a sale already being set; the remaining path is interpreted by
                    // the sale.
                    offerwallSale.Dispatch(path, value);
                }
                break;
            }
            case "time":
            {
                if(!child)
                {
                    _time = haxe.lang.Runtime.toDouble(value);
                    if(timeChanged != null)
                        timeChanged(_time);
                }
                else
                {
                    throw new System.Exception("Invalid change dispatch: " + "time");
                }
                break;
            }
            default:
            path.Push(name);
            return false;
        }
        return true;
    }
    public InboxMessage(object value) : base(value)
    {
        // Duration and time are read unconditionally. The sale is read only when the field exists
        // and stays null otherwise.
        _duration = haxe.lang.Runtime.getField_f(value, "duration", 344854356, true);
        if(haxe.root.Reflect.hasField(value, "offerwallSale"))
        {
            _offerwallSale = new OfferwallSale(haxe.lang.Runtime.getField(value, "offerwallSale", 55196237, true));
        }
        _time = haxe.lang.Runtime.getField_f(value, "time", 1291635725, true);
    }
    private static System.Collections.Generic.Dictionary<string, int> __hx_string_hash0;
}
