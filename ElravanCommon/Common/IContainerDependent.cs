namespace Elravan.Common
{
    /// <summary>
    /// An object that is handed the service container it lives in. SetContainer stores it and runs
    /// OnContainerSet; ShareContainer hands the same container on to another object.
    /// </summary>
    public interface IContainerDependent
    {
        void SetContainer(IServiceContainer container);

        void ShareContainer(IContainerDependent to);

        void OnContainerSet();
    }
}
