// Stand-in for Unity's Social API (UnityEngine.Social, UnityEngine.SocialPlatforms): the active social platform
// that a plug-in (Google Play Games) installs; none is active until one is.
namespace UnityEngine
{
	public static class Social
	{
		public static SocialPlatforms.ISocialPlatform Active { get; set; }
		internal static void Reset() { Active = null; }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		string userName { get; }
	}
	public interface ISocialPlatform { }
}
