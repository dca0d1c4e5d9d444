namespace Elravan.Common
{
    /// <summary>
    /// Marks an object that is handed the service container it lives in.
    /// </summary>
    public interface IContainerDependent
    {
    }
}
