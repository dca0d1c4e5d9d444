/// <summary>
/// Two queue kinds with implicit values: Stackable is 0 and WaitsForUpdate is 1.
/// </summary>
public enum QueueType
{
	Stackable,
	WaitsForUpdate
}
