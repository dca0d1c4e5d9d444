/*
 * Inbox slot for an event message, showing a header and mission checkmarks.
 * EventMissionSlotParameters carries the total and completed counts plus optional text. Binding
 * Parameters feeds those values to the checkmarks, and binding TopViewModel spawns an InboxTopView
 * child placed first.
 */
using Rambo.Common;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Controllers.Inbox.ButtonSlot;
using UnityEngine;

namespace Rambo.Gui.Controllers.Inbox
{
    /// <summary>
    /// Immutable after construction, because the counts and text are set only in the constructor.
    /// </summary>
    class EventMissionSlotParameters
    {
        public EventMissionSlotParameters(int totlaCount, int completeCount, string text = null)
        {
            TotlaCount = totlaCount;
            CompleteCount = completeCount;
            Text = text;
        }

        public int TotlaCount { get; private set; }
        public int CompleteCount { get; private set; }
        public string Text { get; private set; }
    }

    [Resource("Gui/InboxWindow/InboxEventView")]
    class InboxEventView : GuiView<InboxEventViewModel>
    {
        [SerializeField]
        InboxEventMissionCheckmarks _checkmarks;

        EventMissionSlotParameters _parameters;

        InboxTopViewModel _topViewModel;

        EventMissionSlotParameters Parameters
        {
            get { return _parameters; }
            set
            {
                // A null assignment stores null but leaves the checkmarks as they were last built.
                _parameters = value;
                // The checkmarks are rebuilt on every non-null assignment.
                if (value != null)
                    _checkmarks.Init(value.TotlaCount, value.CompleteCount, value.Text);
            }
        }
 
        public InboxTopViewModel TopViewModel
        {
            get { return _topViewModel; }
            set
            {
                _topViewModel = value;
                // Each assignment shows another InboxTopView under this transform, and sibling
                // index 0 puts it before the view's other children in hierarchy order.
                var inboxTopView = GuiManager.ShowComponent<InboxTopView>(transform, value);
                inboxTopView.transform.SetSiblingIndex(0);
            }
        }

        protected override void PrepareBindings()
        {
            base.PrepareBindings();
            
            Bind(() => TopViewModel, vm => vm.TopViewModel);
            Bind(() => Parameters, vm => vm.Parameters);
        }
    }
}
