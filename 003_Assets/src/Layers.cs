/// <summary>
/// Layer names. Each must match a layer in the project's tag manager exactly; Default is also the
/// name of the default sorting layer.
/// </summary>
public static class Layers
{
	public const string Default = "Default";
	public const string Notifications = "Notifications";
	public const string Water = "Water";
	public const string Platforms_Default = "Platforms_Default";
	public const string Platforms_WoodenBox = "Platforms_WoodenBox";
}
