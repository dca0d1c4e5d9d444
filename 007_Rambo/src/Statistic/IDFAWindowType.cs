/*
 * Names the two kinds of IDFA window: custom and native.
 */
namespace Rambo.Statistic
{
	public enum IDFAWindowType
	{
		idfaCustom,
		idfaNative
	}
}
