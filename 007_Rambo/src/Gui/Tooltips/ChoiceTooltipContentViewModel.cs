using System.Collections.Generic;
using System.Linq.Expressions;
using Elravan.Locale;
using Rambo.Gui.Controllers;
using Rambo.Gui.Data;
using UnityEngine.Events;

namespace Rambo.Gui.Tooltips
{
    /// <summary>
    /// The base view model for choice tooltips: subclasses supply the title and button entries that
    /// ChoiceTooltipContent binds to.
    /// </summary>
    public abstract class ChoiceTooltipContentViewModel : ViewModelBase
    {
        protected ChoiceTooltipContentViewModel(IViewModelFactory factory)
            : base(factory)
        {
        }

        public abstract string Title { get; }
        public abstract IEnumerable<ButtonCallbackEntry> ButtonsEntries { get; }
    }
}
