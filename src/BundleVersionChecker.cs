/// <summary>
/// The app's version check: NewVersionInfo marks it done when the player chooses "Later" on the
/// new-version prompt.
/// </summary>
public class BundleVersionChecker
{
	public static bool IsVersionCheckDone;
}
