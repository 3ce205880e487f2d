/// <summary>
/// The app's version check: once done (the player chose "Later" on the new-version prompt), it is
/// not asked again this run.
/// </summary>
public class BundleVersionChecker
{
	public static bool IsVersionCheckDone;
}
