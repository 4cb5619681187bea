/// <summary>Holds the platform SDK for the game.</summary>
public class SDKmanager
{
	public static SDKmanager Instance = new SDKmanager();

	public SDK SDK = new SDK();
}
