// The engine's stand-in: the key codes scripts ask Input about.
namespace UnityEngine
{
	public enum KeyCode
	{
		Escape = 27,
		Space = 32
	}
}
