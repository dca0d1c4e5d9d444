using Elravan.Common;

namespace Elravan.Social
{
    /// <summary>
    /// A Facebook Graph request run as a task.
    /// </summary>
    public interface IFacebookTask : ITask<IFacebookTask>
    {
    }
}
