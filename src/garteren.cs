/// <summary>
/// The game's settings. houseadslink is the house-ads server, which runs on this machine.
/// </summary>
public static class garteren
{
	public static string GAndroidPushNotId = "100000000001";
	public static string houseadslink = "http://127.0.0.1:8080";
	public static string GBundleId = "com.housework.game";
}
