/*
 * Wraps the XNA MediaPlayer in static members for reading the phone music player's state and for
 * pausing or resuming it, keeping no state of its own.
 */
using System.Runtime.InteropServices.WindowsRuntime;
using WindowsPhoneMediaPlayer;

namespace WindowsPhoneMediaPlayer {
	public static class Player {
		#region <enum MediaState:int Stopped Playing, Paused>
		/// <summary>
		/// Declaration order gives Stopped 0, Playing 1, Paused 2. State maps XNA's value by
		/// integer cast, so reordering these members changes what each reported state means.
		/// </summary>
		public enum MediaState {
			Stopped,
			Playing,
			Paused
		}
		#endregion

		#region <property, public static State:Player.MediaState>
		/// <summary>
		/// The state of the phone's music player.
		/// </summary>
		public static Player.MediaState State { get { return (Player.MediaState)Microsoft.Xna.Framework.Media.MediaPlayer.State; } }
		#endregion

		#region <method, public static pause():void
		/// <summary>
		/// Forwards straight to XNA without checking State first.
		/// </summary>
		public static void Pause()
		{
			Microsoft.Xna.Framework.Media.MediaPlayer.Pause();
		}
		#endregion

		#region <method	, public static resume():void
		public static void Resume()
		{
			Microsoft.Xna.Framework.Media.MediaPlayer.Resume();
		}
		#endregion

	}

}
