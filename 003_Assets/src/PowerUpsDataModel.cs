/*
 * Holds the player's power-up upgrade levels, read from stored store items. Its tables map upgrade
 * levels 0 to 3 to magnet radius and to the magnet, frozen clock and double coins durations; level
 * 2, for example, gives a 20 s duration.
 */
using UnityEngine;
using System.Collections.Generic;
using GameStore;
using Assets.Storage;
using Assets.Storage.Models;
using System;

public class PowerUpsDataModel {

	public int magnetUpgradeLevel;
	public int frozenClockUpgradeLevel;
	public int doubleCoinsUpgradeLevel;

	public Dictionary<int, float> magnetRadiusForLevel = new Dictionary<int, float> {
		{ 0, 1.0f },
		{ 1, 1.5f },
		{ 2, 2.0f },
		{ 3, 2.5f }
	};
	public Dictionary<int, float> magnetDurationForLevel = new Dictionary<int, float> {
		{ 0, 10.0f },
		{ 1, 15.0f },
		{ 2, 20.0f },
		{ 3, 25.0f }
	};
	public Dictionary<int, float> frozenClockDurationForLevel = new Dictionary<int, float> {
		{ 0, 10.0f },
		{ 1, 15.0f },
		{ 2, 20.0f },
		{ 3, 25.0f }
	};
	public Dictionary<int, float> doubleCoinsDurationForLevel = new Dictionary<int, float> {
		{ 0, 10.0f },
		{ 1, 15.0f },
		{ 2, 20.0f },
		{ 3, 25.0f }
	};

	//===============================================
	// [Load]
	//===============================================
	public static PowerUpsDataModel Load()
	{
		PowerUpsDataModel model = new PowerUpsDataModel();
		// Any failure while reading storage, such as a null array or an unknown item type, is
		// swallowed, leaving the levels at 0.
		try
		{
			StoreItem[] data = GameStorageManager.Instance.StoreItems;
			model.LoadData( data );
		}
		catch(Exception)
		{

		}
		return model;
	}
	
	
	//===============================================
	// [Load Data]
	//===============================================
	public void LoadData( StoreItem[] data )
	{
		if( data.Length > 0 )
		{
			for( int i = 0; i < data.Length; i++ ){
				// Types are matched by name: the item type's ToString must equal a StoreItemType
				// name, or Enum.Parse throws. Items of other types are skipped, and for a repeated
				// type the last item wins.
				GameStoreManager.StoreItemType type = (GameStoreManager.StoreItemType)System.Enum.Parse( typeof(GameStoreManager.StoreItemType), data[i].Type.ToString() );
				
				if( type == GameStoreManager.StoreItemType.MagnetPowerUp )
				{
					magnetUpgradeLevel = data[i].LevelIndex;
				}
				else if( type == GameStoreManager.StoreItemType.DoubleCoinsPowerUp )
				{
					doubleCoinsUpgradeLevel = data[i].LevelIndex;
				}
				else if( type == GameStoreManager.StoreItemType.TimeFreezePowerUp )
				{
					frozenClockUpgradeLevel = data[i].LevelIndex;
				}
			}
		}
		else {
			// Only an empty array resets the levels; a non-empty one keeps any level its items do
			// not set.
			magnetUpgradeLevel = 0;
			frozenClockUpgradeLevel = 0;
			doubleCoinsUpgradeLevel = 0;
		}
	}
}
