/*
 * A logging contract that takes LogInfo entries, and three severity levels.
 */
namespace UberLogger
{
	public interface ILogger
	{
		void Log (LogInfo logInfo);
	}
	
	public enum LogSeverity
	{
		Message,
		Warning,
		Error
	}
}
