using System.Runtime.InteropServices.WindowsRuntime;
using WindowsPhoneMediaPlayer;

namespace WindowsPhoneMediaPlayer {
	public static class Player {
		#region <enum MediaState:int Stopped Playing, Paused>
		/// <summary>
		/// Underlying values follow declaration order: Stopped 0, Playing 1, Paused 2.
		/// </summary>
		public enum MediaState {
			Stopped,
			Playing,
			Paused
		}
		#endregion

		#region <property, public static State:Player.MediaState>
		/// <summary>
		/// Always reports Stopped; neither Pause nor Resume changes what this returns.
		/// </summary>
		public static Player.MediaState State { get { return MediaState.Stopped; } }
		#endregion

		#region <method, public static pause():void
		public static void Pause()
		{
		}
		#endregion

		#region <method	, public static resume():void
		public static void Resume()
		{
		}
		#endregion

	}

}
