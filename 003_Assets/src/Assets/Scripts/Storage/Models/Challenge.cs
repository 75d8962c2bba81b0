/*
 * Data-contract record of a Facebook ID and a date, keyed by an integer Id.
 */
#region using directives

using System;
using System.Runtime.Serialization;
using iBoxDB.LocalServer;

#endregion

namespace Assets.Scripts.Storage.Models {
	[DataContract]
	public class Challenge {
		
		/// <summary>
		/// A one-day interval; nothing in this class enforces it.
		/// </summary>
		public static readonly TimeSpan MininumChallengeInterval = TimeSpan.FromDays(1); 
		
		public Challenge() {}

		[DataMember]
		public int Id { get; set; }
		
		[DataMember]
		public String FacebookId { get; set; }
		
		[DataMember]
		public DateTime Date { get; set; }
	}
}
