/*
 * Holds the price and product id of a purchase, read from a dynamic source object and then kept
 * current by Dispatch, which applies one path-addressed change at a time and raises that field's
 * event right after the write. The constructor fills both fields once and raises no events; each
 * later update arrives with the field name on top of the path stack.
 */
namespace lanvetor.rambo.gameData;

/// <summary>
/// Price paid for a purchase, keyed by product id.
/// </summary>
public class IapPurchasedPriceData : global::lanvetor.rambo.gameData.IDispatcher
{
    protected int _price;
    public int price => _get_price();
    protected int _get_price()
    {
        return _price;
    }
    public event System.Action<int> priceChanged;
    protected string _productId;
    public string productId => _get_productId();
    protected string _get_productId()
    {
        return _productId;
    }
    public event System.Action<string> productIdChanged;
    public virtual bool Dispatch(System.Collections.Generic.Stack<string> path, object value)
    {
        // Pop throws InvalidOperationException on an empty stack, so every call needs at least the
        // field name; a stack holding only "price" gives child false and a direct write.
        var name = path.Pop();
        var child = path.Count > 0;
        switch (name)
        {
            case "price":
            {
                if(!child)
                {
                    // Whole-value replacement only; priceChanged fires on every dispatch even if
                    // the value is the same.
                    _price = haxe.lang.Runtime.toInt(value);
                    if(priceChanged != null)
                        priceChanged(_price);
                }
                else
                {
                    throw new System.Exception("Invalid change dispatch: " + "price");
                }
                break;
            }
            case "productId":
            {
                if(!child)
                {
                    // There is no null guard here, so a null value is passed straight to toString
                    // instead of being kept as null.
                    _productId = haxe.lang.Runtime.toString(value);
                    if(productIdChanged != null)
                        productIdChanged(_productId);
                }
                else
                {
                    // Scalar fields reject deeper paths with an exception.
                    throw new System.Exception("Invalid change dispatch: " + "productId");
                }
                break;
            }
            default:
            // Pushing the name back leaves the stack as it was on entry, so a caller that gets
            // false can offer the same path elsewhere.
            path.Push(name);
            return false;
        }
        return true;
    }
    public IapPurchasedPriceData(object value)
    {
        // Both fields are read without presence checks.
        _price = (int)haxe.lang.Runtime.getField_f(value, "price", 1217089161, true);
        _productId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "productId", 1698535658, true));
    }
    private static System.Collections.Generic.Dictionary<string, int> __hx_string_hash0;
}
