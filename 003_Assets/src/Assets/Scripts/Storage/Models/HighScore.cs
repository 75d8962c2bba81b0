/*
 * Data-contract record of a score and the date it was set, keyed by Id.
 */
#region using directives

using System;
using iBoxDB.LocalServer;
using System.Runtime.Serialization;

#endregion

namespace Assets.Scripts.Storage.Models {
	[DataContract]
	public class HighScore {
		
		public HighScore() {}

		[DataMember]
		public int Id { get; set; }
		
		[DataMember]
        public int Score { get; set; }
		
		[DataMember]
		public DateTime Date { get; set; }

		#region overrides
		
		/// <summary>
		/// The date uses the M/d/yyyy pattern, so the time of day is left out of the text.
		/// </summary>
		public override string ToString() {
			return "{" + string.Format("id: {0}, score: {1}, date: {2}", Id, Score, Date.ToString("M/d/yyyy")) + "}";
		}
		
		#endregion
	}
}
