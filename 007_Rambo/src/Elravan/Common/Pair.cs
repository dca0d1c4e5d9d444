namespace Elravan.Common
{
    /// <summary>
    /// Two values kept together.
    /// </summary>
    public class Pair<TKey, TValue>
    {
        public Pair(TKey key, TValue value)
        {
            Key = key;
            Value = value;
        }

        public TKey Key { get; private set; }

        public TValue Value { get; private set; }
    }
}
