/*
 * Declares a response callback signature and a gate for executing actions.
 */
namespace DeltaDNA
{
    public delegate void EngageResponse(string response, int statusCode, string error);

    public interface TriggerCondition
    {
        bool CanExecute();
    }
}
