/*
 * Provides access to a server ProcessingQueue.
 */
using Elravan.Server;

namespace Rambo.Initialization.Tasks {
    public interface IProcessingProvider {
        ProcessingQueue ProcessingQueue { get; }        
    }
}
