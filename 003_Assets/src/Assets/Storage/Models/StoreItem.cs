/*
 * Data-contract record of a store item's type code, Id and level index.
 */
#region using directives

using System;
using System.Runtime.Serialization;
using iBoxDB.LocalServer;
using GameStore;

#endregion

namespace Assets.Storage.Models {
	[DataContract]
	public class StoreItem {
		
		public StoreItem() {}
		
		[DataMember]
        public int Type { get; set; }
		
		[DataMember]
        public int Id { get; set; }
		
		[DataMember]
        public int LevelIndex { get; set; }

		#region overrides
		
		/// <summary>
		/// Type is stored as an int and shown by parsing its decimal text into
		/// GameStoreManager.StoreItemType; a value with no matching member prints as the number
		/// itself.
		/// </summary>
		public override string ToString() {
			return "{" + string.Format(" id: {0}, type: {1}, levelIndex: {2} ", 
					Id, 
					(GameStoreManager.StoreItemType)Enum.Parse(typeof(GameStoreManager.StoreItemType), this.Type.ToString()), 
					this.LevelIndex) + "}";
		}
		
		#endregion
	}
}
