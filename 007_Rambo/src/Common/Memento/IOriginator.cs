/*
 * Memento originator: it saves its state into a memento of type T and restores it from one.
 */
namespace Rambo.Common.Memento
{
    interface IOriginator<T> where T : IMemento
    {
        T CreateMemento();

        void SetMemento(T memento);
    }
}
