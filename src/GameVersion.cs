/// <summary>
/// Static strings giving the build's version, build time and bundle identifier.
/// </summary>
public class GameVersion
{
	public static string version = "2.0.3";
	public static string buildDate = "06/01 18:44";
	public static string bundleId = "com.example.ma92hk";
}
