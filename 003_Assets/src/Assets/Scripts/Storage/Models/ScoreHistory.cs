/*
 * Data-contract record of one past score and its date, keyed by Id.
 */
#region using directives

using System;
using iBoxDB.LocalServer;
using System.Runtime.Serialization;

#endregion

namespace Assets.Scripts.Storage.Models {
	[DataContract]
	public class ScoreHistory {
		
		public ScoreHistory() {}

		[DataMember]
		public int Id { get; set; }
		
		[DataMember]
        public int Score { get; set; }
		
		[DataMember]
		public DateTime Date { get; set; }

		#region overrides
		
		/// <summary>
		/// Same one-line format as HighScore; only the date's day part is shown, as M/d/yyyy.
		/// </summary>
		public override string ToString() {
			return "{" + string.Format("id: {0}, score: {1}, date: {2}", Id, Score, Date.ToString("M/d/yyyy")) + "}";
		}
		
		#endregion
	}
}
