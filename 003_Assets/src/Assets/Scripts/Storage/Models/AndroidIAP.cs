/*
 * Data-contract record pairing an integer Id with an order ID prefix string.
 */
#region using directives

using System.Runtime.Serialization;
using iBoxDB.LocalServer;

#endregion

namespace Assets.Scripts.Storage.Models {
	[DataContract]
	public class AndroidIAP {
		
		public AndroidIAP() {}

		[DataMember]
		public int Id { get; set; }
		
		[DataMember]
		public string OrderIdPrefix { get; set; }
	}
}
