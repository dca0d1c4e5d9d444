/*
 * Declares a class that inherits CommonTestCommands and adds no members.
 */
namespace Elravan.Autotests
{
	public class AOHCommands : CommonTestCommands
	{
		
	}
}
