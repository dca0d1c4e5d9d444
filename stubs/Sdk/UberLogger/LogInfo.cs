// Stand-in for UberLogger's log entry, which 007's UberLogger/Core.cs names: a declaration only, nothing logs through it.
namespace UberLogger
{
	public class LogInfo
	{
	}
}
