using System.Collections.Generic;

namespace Rambo.Tutorial.Utilites
{
    /// <summary>
    /// The tutorial's name processor: it asks its children in the order they were added, and the
    /// first that replaces an alias names the button; an alias none of them knows is the button's
    /// name itself.
    /// </summary>
    public class CommonButtonNameProcessor : ButtonNameProcessor
    {
        private readonly List<ButtonNameProcessor> _children = new List<ButtonNameProcessor>();

        public void AddChild(ButtonNameProcessor child)
        {
            _children.Add(child);
        }

        public string GetName(string alias)
        {
            foreach (var child in _children)
            {
                if (child.HasOverride(alias))
                    return child.GetName(alias);
            }

            return alias;
        }

        public bool HasOverride(string alias)
        {
            return _children.Exists(child => child.HasOverride(alias));
        }
    }
}
