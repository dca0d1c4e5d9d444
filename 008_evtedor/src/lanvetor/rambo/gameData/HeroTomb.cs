/*
 * Adds an integer fuse to a map item, read at construction and updated by Dispatch after the base
 * class has declined the path segment. A path longer than one segment under fuse throws, and any
 * other name is pushed back with false returned.
 */
namespace lanvetor.rambo.gameData;

public class HeroTomb : MapItem, global::lanvetor.rambo.gameData.IDispatcher
{
    protected int _fuse;
    public int fuse => _get_fuse();
    protected int _get_fuse()
    {
        return _fuse;
    }
    public event System.Action<int> fuseChanged;
    public override bool Dispatch(System.Collections.Generic.Stack<string> path, object value)
    {
        if(base.Dispatch(path, value))
            return true;
        var name = path.Pop();
        var child = path.Count > 0;
        switch (name)
        {
            case "fuse":
            {
                if(!child)
                {
                    _fuse = haxe.lang.Runtime.toInt(value);
                    if(fuseChanged != null)
                        fuseChanged(_fuse);
                }
                else
                {
                    throw new System.Exception("Invalid change dispatch: " + "fuse");
                }
                break;
            }
            default:
            path.Push(name);
            return false;
        }
        return true;
    }
    public HeroTomb(object value) : base(value)
    {
        // The numeric field is cast to int, so a fractional value is truncated.
        _fuse = (int)haxe.lang.Runtime.getField_f(value, "fuse", 1136979873, true);
    }
}
