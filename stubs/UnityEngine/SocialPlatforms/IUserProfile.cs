// Stand-in of the Unity engine: the social platform user profile interface (implemented by the sign-in SDK stand-ins).
namespace UnityEngine.SocialPlatforms
{
	public interface IUserProfile
	{
		string userName { get; }
		string id { get; }
	}
}
