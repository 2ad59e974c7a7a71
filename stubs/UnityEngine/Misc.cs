// Stand-in for the UnityEngine.SceneManagement, UnityEngine.Networking and UnityEngine.Audio namespaces: the game's files import them
// (PlayerSetting, ButtonControl; ConnectionToParse, ContentPanel; AudioSystem) but call nothing in them, so each holds only the one
// type that makes the namespace exist, with no members.

namespace UnityEngine.SceneManagement
{
	/// <summary>Scene loading; the game runs in one scene and loads no other.</summary>
	public static class SceneManager
	{
	}
}

namespace UnityEngine.Networking
{
	/// <summary>Web requests; the game downloads through WWW instead.</summary>
	public class UnityWebRequest
	{
	}
}

namespace UnityEngine.Audio
{
	/// <summary>An audio mixer asset; the game routes no sound through one.</summary>
	public class AudioMixer : Object
	{
	}
}
