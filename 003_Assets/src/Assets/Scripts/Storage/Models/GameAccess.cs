/*
 * Data-contract record of the player's last access time and a count of active days, keyed by Id.
 */
#region using directives

using System;
using System.Runtime.Serialization;
using iBoxDB.LocalServer;

#endregion

namespace Assets.Scripts.Storage.Models {
	[DataContract]
	public class GameAccess {
		
		public GameAccess() {}
		
		[DataMember]
		public int Id { get; set; }
		
		[DataMember]
		public DateTime PlayerLastAccess { get; set; }
		
		[DataMember]
		public int PlayerActiveDays { get; set; }
	}
}
