namespace Elravan.Common
{
    /// <summary>
    /// A task of the client's own queues: Start, then Complete or Error with itself.
    /// </summary>
    public interface ICommonTask : ITask<ICommonTask>
    {
    }
}
