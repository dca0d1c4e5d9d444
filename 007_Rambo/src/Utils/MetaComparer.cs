using System.Collections.Generic;

namespace Rambo.Utils
{
    /// <summary>
    /// Compares with its child comparers in the order they were added: the first one that tells the
    /// two apart decides, so the first added is the main sort key.
    /// </summary>
    public class MetaComparer<T> : IComparer<T>
    {
        private readonly List<IComparer<T>> _children = new List<IComparer<T>>();

        public void AddChildComparer(IComparer<T> comparer)
        {
            _children.Add(comparer);
        }

        /// <summary>
        /// Makes the comparer the main sort key, before those added so far.
        /// </summary>
        public void AddChildAsFirst(IComparer<T> comparer)
        {
            _children.Insert(0, comparer);
        }

        public int Compare(T a, T b)
        {
            foreach (var child in _children)
            {
                int result = child.Compare(a, b);
                if (result != 0)
                    return result;
            }

            return 0;
        }
    }
}
