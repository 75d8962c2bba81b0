// Stand-in for the phone's music player (Microsoft.Xna.Framework.Media on Windows Phone; the device is not rebuilt).
namespace Microsoft.Xna.Framework.Media
{
	public enum MediaState { Stopped, Playing, Paused }

	public static class MediaPlayer
	{
		public static MediaState State { get; private set; }

		public static void Pause()
		{
			if (State == MediaState.Playing) State = MediaState.Paused;
		}

		public static void Resume()
		{
			if (State == MediaState.Paused) State = MediaState.Playing;
		}

		// Not the phone's API: the host or a test starts or stops the phone's music.
		public static void Play() { State = MediaState.Playing; }
		public static void Stop() { State = MediaState.Stopped; }
	}
}
