/*
 * Names informer event stages from None to Finished.
 */
using lanvetor;
using sl = lanvetor.rambo;

namespace Rambo.Statistic
{
    public enum InformerEventStage
    {
        None,
        Started,
        BaseOpened,
        Finished
    }
}
