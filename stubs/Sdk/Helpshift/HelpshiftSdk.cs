// Stand-in for the Helpshift support SDK: installs and keeps the user, shows nothing.
namespace Helpshift
{
	public class HelpshiftSdk
	{
		private static HelpshiftSdk _instance;

		public static HelpshiftSdk getInstance()
		{
			return _instance ?? (_instance = new HelpshiftSdk());
		}

		public void install()
		{
		}

		public void login(string identifier, string name, string email)
		{
		}

		public void setNameAndEmail(string name, string email)
		{
		}
	}
}
