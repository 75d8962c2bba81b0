using UnityEngine;

/// <summary>
/// The device class, from the screen: a 4:3-like screen is a tablet, 3:2 a classic phone and anything
/// longer a widescreen phone; retina once the long side reaches twice the classic resolution.
/// </summary>
public static class Platforms
{
	public static Platform platform
	{
		get
		{
			float longSide = Mathf.Max(Screen.width, Screen.height);
			float shortSide = Mathf.Min(Screen.width, Screen.height);
			float aspect = longSide / shortSide;

			if (aspect < 1.45f)
			{
				return longSide >= 2048 ? Platform.iPadRetina : Platform.iPad;
			}
			if (aspect < 1.6f)
			{
				return longSide >= 960 ? Platform.iPhoneRetina : Platform.iPhone;
			}
			return Platform.iPhoneWide;
		}
	}
}
