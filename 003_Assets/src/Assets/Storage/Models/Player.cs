/*
 * Data-contract record of a player's name, coins, level, Facebook, user and device IDs and
 * notification preference, keyed by Id.
 */
#region using directives

using System;
using System.Runtime.Serialization;
using iBoxDB.LocalServer;

#endregion

namespace Assets.Storage.Models {
	[DataContract]
	public class Player {
		
		/// <summary>
		/// A new Player starts with notifications enabled; every other member keeps its default.
		/// </summary>
		public Player() {
			this.NotificationEnabled = true;
		}
		
		[DataMember]
		public int Id { get; set; }
		
		[DataMember]
        public String Name { get; set; }
		
		[DataMember]
		public int Coins { get; set; }
		
		[DataMember]
		public int Level { get; set; }

		[DataMember]
		public String FacebookId { get; set; }
		
		[DataMember]
		public String UserId { get; set; }
		
		[DataMember]
		public String DeviceId { get; set; }
		
		[DataMember]
		public bool NotificationEnabled { get; set; }

        /// <summary>
        /// Writes every member into one brace-wrapped line; null strings show as empty text.
        /// </summary>
        public override String ToString() {
			return "{" + string.Format(" id: {0}, name: {1}, coins: {2}, level: {3}, facebook: {4}, user id: {5}, device id: {6}, notification enabled: {7} ", 
				this.Id, this.Name, this.Coins, this.Level, this.FacebookId, this.UserId, this.DeviceId, this.NotificationEnabled) + "}";                     
        }
	}
}
