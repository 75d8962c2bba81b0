/*
 * Data-contract record of four boolean flags, among them tutorial seen, sound and vibration, keyed
 * by Id; the constructor sets none, so all start false.
 */
#region using directives

using System.Runtime.Serialization;
using iBoxDB.LocalServer;

#endregion

namespace Assets.Storage.Models {
	[DataContract]
	public class Settings {
		
		public Settings() {}
		
		[DataMember]
		public int Id { get; set; }
		
		[DataMember]
		public bool HasPlayedTutorial { get; set; }
		
		[DataMember]
        public bool SoundEnabled { get; set; }
		
		[DataMember]
		public bool VibrationEnabled { get; set; }
		
		[DataMember]
		public bool FortumoEnabled { get; set; }
	}
}
