namespace Elravan.Common
{
    /// <summary>
    /// Two values kept together; either can be changed in place.
    /// </summary>
    public class Pair<TKey, TValue>
    {
        public Pair(TKey key, TValue value)
        {
            Key = key;
            Value = value;
        }

        public TKey Key { get; set; }

        public TValue Value { get; set; }
    }
}
