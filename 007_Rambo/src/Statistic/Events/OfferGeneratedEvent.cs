/*
 * Describes a generated-offer analytics event. It adds two string fields to OfferEventBase and
 * extends the base DeltaDNA parameter step.
 */
using DeltaDNA;
using Rambo.SharedLogic;

namespace Rambo.Statistic.Events
{
    [StatisticsEventType(StatisticsEventType.OfferGenerated)]
    public class OfferGeneratedEvent : OfferEventBase
    {
        #region Additional fields

        public OfferGeneratedEvent()
            : base()
        {
        }

        public string ReasonType { get; set; }

        public string Result { get; set; }

        #endregion

        #region Public methods

        public override void AddDDnaParams(GameEvent gameEvent, ISharedLogic logic)
        {
            base.AddDDnaParams(gameEvent, logic);

            // Runs after the base call, so the offer data is added on top of the base parameters.
            SetEventOfferData(gameEvent);
        }

        #endregion
    }
}
