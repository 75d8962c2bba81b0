/*
 * Holds the game's store catalog and handles two kinds of purchase: real-money coin packs through
 * the Google in-app billing plugin or a Fortumo payment, and coin-priced power-up levels and
 * consumables kept as StoreItem records in GameStorageManager. The constructor sets up billing and
 * requests product data, while the static members work without an instance. Products and
 * StoreItems are static tables built on first read, and every lookup goes through them.
 * CanBuyMore, the next-index helpers and BuyItem count or read the stored records, whose Type is
 * the StoreItemType's integer value. Power-ups rise to level three, and up to nine consumables can
 * be held.
 */
using System;
using System.Linq;
using Assets.Scripts.Managers;
using Assets.Storage;
using Assets.Storage.Models;
using mp;
using Prime31;
using UnityEngine;

namespace GameStore {
    public class GameStoreManager {
        private const string DEBUG_TAG = "GameStore.GameStoreManager => ";

        private bool testingLicenseLoaded = false;

        //Use your app's public key here
        private const string androidPublicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

        /// <summary>
        /// Initialises billing with the public key, turns on automatic signature verification and
        /// then requests product data at once. ProductsAreLoaded belongs to the instance, so each
        /// new instance repeats the request.
        /// </summary>
        public GameStoreManager() {
            GoogleIAB.init(androidPublicKey);
            GoogleIAB.setAutoVerifySignatures(true);
            RequestProducts();
        }

        /// <summary>
        /// Shared by all instances; it is filled on the first read of Products and is not rebuilt
        /// after that.
        /// </summary>
        private static ProductKeyValue[] products;
        public static ProductKeyValue[] Products {
            get {
                if (products == null) {
                    products = IAPProducts.GetIAPProducts();
                }
                return products;
            }
        }

        /// <summary>
        /// Scans Products in order and returns the ProductData of the first entry whose key
        /// matches.
        /// </summary>
        public static ProductData GetProductData(ProductType type) {
            return Products
                .Where(p => p.Key == type)
                .FirstOrDefault()
                .Value;
        }

        /// <summary>
        /// Finds the ProductType for a store product id and is used by BuyProduct. The match
        /// against ProductData.Id is exact, including case.
        /// </summary>
        public static ProductType GetProductTypeById(string id) {
            return Products
                .Where(p => p.Value.Id == id)
                .FirstOrDefault()
                .Key;
        }

        /// <summary>
        /// Built on the first read of StoreItems. I18NManager.languageManager is dereferenced at
        /// that moment, and the text it returns is cached, so a later language switch leaves the
        /// titles and descriptions unchanged.
        /// </summary>
        private static StoreItemKeyValue[] storeItems;
        public static StoreItemKeyValue[] StoreItems {
            get {
                if (storeItems == null) {
                    storeItems = new[]{
                        new StoreItemKeyValue {
                            // Each power-up entry has three levels. Level is the value stored as
                            // LevelIndex after that entry is bought, which is its array index plus
                            // one.
                            Key = StoreItemType.MagnetPowerUp,
                            Value = new StoreItemData {
                                Title = I18NManager.languageManager.GetTextValue("Store.Text.UpgradeMagnetTitle"),
                                Description = I18NManager.languageManager.GetTextValue("Store.Text.UpgradeMagnetDescription"),
                                Levels = new[] {
                                    new StoreItemLevelData {
                                        // Magnet prices triple at each level: 1600, 4800, 14400.
                                        Level = 1,
                                        Price = 1600
                                    }, new StoreItemLevelData {
                                        Level = 2,
                                        Price = 4800
                                    }, new StoreItemLevelData {
                                        Level = 3,
                                        Price = 14400
                                    }
                                }
                            },
                        },
                        new StoreItemKeyValue {
                            Key = StoreItemType.TimeFreezePowerUp,
                            Value = new StoreItemData {
                                Title = I18NManager.languageManager.GetTextValue("Store.Text.UpgradeTimefreezeTitle"),
                                Description = I18NManager.languageManager.GetTextValue("Store.Text.UpgradeTimefreezeDescription"),
                                Levels = new[] {
                                    new StoreItemLevelData {
                                        // Time freeze prices grow by 3.5 times: 2400, 8400, 29400.
                                        Level = 1,
                                        Price = 2400
                                    }, new StoreItemLevelData {
                                        Level = 2,
                                        Price = 8400
                                    }, new StoreItemLevelData {
                                        Level = 3,
                                        Price = 29400
                                    }
                                }
                            },
                        },
                        new StoreItemKeyValue {
                            Key = StoreItemType.DoubleCoinsPowerUp,
                            Value = new StoreItemData {
                                Title = I18NManager.languageManager.GetTextValue("Store.Text.Upgrade2xCoinsTitle"),
                                Description = I18NManager.languageManager.GetTextValue("Store.Text.Upgrade2xCoinsDescription"),
                                Levels = new[] {
                                    new StoreItemLevelData {
                                        // 2x coins prices grow by 3.2 times: 2800, 8960, 28672.
                                        Level = 1,
                                        Price = 2800
                                    }, new StoreItemLevelData {
                                        Level = 2,
                                        Price = 8960
                                    }, new StoreItemLevelData {
                                        Level = 3,
                                        Price = 28672
                                    }
                                }
                            },
                        },
                        new StoreItemKeyValue {
                            Key = StoreItemType.PointsMultiplierConsumable,
                            Value = new StoreItemData {
                                Title = I18NManager.languageManager.GetTextValue("Store.Text.Consumable2xPointsTitle"),
                                Description = I18NManager.languageManager.GetTextValue("Store.Text.Consumable2xPointsDescription"),
                                Levels = new[] {
                                    new StoreItemLevelData {
                                        // Each consumable entry has nine slots at one price, and
                                        // the number of slots is the cap. CanBuyMore allows a
                                        // purchase while fewer than nine records of the type are
                                        // stored. The next slot is the stored count clamped to 8.
                                        // BuyItem never reads Level for consumables, so this first
                                        // slot leaving it at 0 has no effect.
                                        Price = 4000
                                    }, new StoreItemLevelData {
                                        Level = 1,
                                        Price = 4000
                                    }, new StoreItemLevelData {
                                        Level = 2,
                                        Price = 4000
                                    }, new StoreItemLevelData {
                                        Level = 3,
                                        Price = 4000
                                    }, new StoreItemLevelData {
                                        Level = 4,
                                        Price = 4000
                                    }, new StoreItemLevelData {
                                        Level = 5,
                                        Price = 4000
                                    }, new StoreItemLevelData {
                                        Level = 6,
                                        Price = 4000
                                    }, new StoreItemLevelData {
                                        Level = 7,
                                        Price = 4000
                                    }, new StoreItemLevelData {
                                        Level = 8,
                                        Price = 4000
                                    }
                                }
                            },
                        },
                        new StoreItemKeyValue {
                            Key = StoreItemType.SecondChanceConsumable,
                            Value = new StoreItemData {
                                Title = I18NManager.languageManager.GetTextValue("Store.Text.ConsumableContinueTitle"),
                                Description = I18NManager.languageManager.GetTextValue("Store.Text.ConsumableContinueDescription"),
                                Levels = new[] {
                                    new StoreItemLevelData {
                                        // Same nine-slot layout as above, at 2800 coins per slot.
                                        Price = 2800
                                    }, new StoreItemLevelData {
                                        Level = 1,
                                        Price = 2800
                                    }, new StoreItemLevelData {
                                        Level = 2,
                                        Price = 2800
                                    }, new StoreItemLevelData {
                                        Level = 3,
                                        Price = 2800
                                    }, new StoreItemLevelData {
                                        Level = 4,
                                        Price = 2800
                                    }, new StoreItemLevelData {
                                        Level = 5,
                                        Price = 2800
                                    }, new StoreItemLevelData {
                                        Level = 6,
                                        Price = 2800
                                    }, new StoreItemLevelData {
                                        Level = 7,
                                        Price = 2800
                                    }, new StoreItemLevelData {
                                        Level = 8,
                                        Price = 2800
                                    }
                                }
                            },
                        },
                        new StoreItemKeyValue {
                            Key = StoreItemType.HeadStartConsumable,
                            Value = new StoreItemData {
                                Title = I18NManager.languageManager.GetTextValue("Store.Text.ConsumableHeadstartTitle"),
                                Description = I18NManager.languageManager.GetTextValue("Store.Text.ConsumableHeadstartDescription"),
                                Levels = new[] {
                                    new StoreItemLevelData {
                                        // Same nine-slot layout, at 1600 coins per slot.
                                        Price = 1600
                                    }, new StoreItemLevelData {
                                        Level = 1,
                                        Price = 1600
                                    }, new StoreItemLevelData {
                                        Level = 2,
                                        Price = 1600
                                    }, new StoreItemLevelData {
                                        Level = 3,
                                        Price = 1600
                                    }, new StoreItemLevelData {
                                        Level = 4,
                                        Price = 1600
                                    }, new StoreItemLevelData {
                                        Level = 5,
                                        Price = 1600
                                    }, new StoreItemLevelData {
                                        Level = 6,
                                        Price = 1600
                                    }, new StoreItemLevelData {
                                        Level = 7,
                                        Price = 1600
                                    }, new StoreItemLevelData {
                                        Level = 8,
                                        Price = 1600
                                    }
                                }
                            },
                        }
                    };
                }
                return storeItems;
            }
        }

        /// <summary>
        /// Numbering starts at 1. An enum's GetHashCode yields its underlying int, and that is the
        /// value written to StoreItem.Type, so MagnetPowerUp is stored as 1. Renumbering the
        /// members would no longer match records already held. Lookups go by key, not by position
        /// in StoreItems.
        /// </summary>
        public enum StoreItemType {
            MagnetPowerUp = 1,
            DoubleCoinsPowerUp,
            TimeFreezePowerUp,
            SecondChanceConsumable,
            HeadStartConsumable,
            PointsMultiplierConsumable
        }

        /// <summary>
        /// Because this is a struct, a lookup that finds nothing yields Key 0 and a Value whose
        /// fields are null.
        /// </summary>
        public struct StoreItemKeyValue {
            public StoreItemType Key;
            public StoreItemData Value;
        }

        public struct StoreItemData {
            public string Title;
            public string Description;
            public StoreItemLevelData[] Levels;
        }

        /// <summary>
        /// Price is in game coins and is compared with and subtracted from player.Coins in BuyItem.
        /// </summary>
        public struct StoreItemLevelData {
            public int Level;
            public int Price;
        }

        /// <summary>
        /// Serves consumables too, despite its name. An unknown type returns a default
        /// StoreItemData whose Levels is null, so callers that read Levels.Length would throw.
        /// </summary>
        public static StoreItemData GetPowerUpData(StoreItemType type) {
            return StoreItems
               .Where(p => p.Key == type)
               .FirstOrDefault()
               .Value;
        }


        /// <summary>
        /// Set to true only when the store replies with a non-null product list.
        /// </summary>
        public bool ProductsAreLoaded { get; private set; }

        /// <summary>
        /// Once products are loaded, returns at once without calling callback. Otherwise it sends
        /// every catalog id, the same array for both identifier parameters, and calls callback
        /// after any reply, including a null one. Callers must therefore check ProductsAreLoaded
        /// themselves.
        /// </summary>
        public void RequestProducts(Action callback = null) {
            if (ProductsAreLoaded) {
                return;
            }

            var productIds = Products.Select(p => p.Value.Id).ToArray();

            IAP.requestProductData(productIds, productIds, productList => {
                if (productList != null) {
                    ProductsAreLoaded = true;
                }

                if (callback != null) {
                    callback();
                }
            });
        }

        /// <summary>
        /// For a power-up, returns true when no record exists, and otherwise while its LevelIndex
        /// is not the level count: a Magnet at LevelIndex 2 gives true, at 3 gives false. For a
        /// consumable, returns true while the record count is not nine. Any other value gives
        /// false.
        /// </summary>
        public static bool CanBuyMore(StoreItemType item) {

            var items = GameStorageManager.Instance.StoreItems
               .Select(p => p)
               .Where(p => p.Type == item.GetHashCode());

            if (IsPowerUp(item)) {
                var powerUp = items.FirstOrDefault();

                if (powerUp == null) {
                    return true;
                }
                return powerUp.LevelIndex != GetPowerUpData(item).Levels.Length;
            }
            if (IsConsumable(item)) {
                return items.Count() != GetPowerUpData(item).Levels.Length;
            }

            return false;
        }

        /// <summary>
        /// Charges coins and grants one power-up level or one consumable, priced from the slot
        /// chosen by GetPowerUpOrConsumableNextIndex. Returns false, with nothing changed, when the
        /// cap is reached or coins are short. Returns true after the coins are deducted and the
        /// record is written.
        /// </summary>
        public static bool BuyItem(StoreItemType item) {
            if (!CanBuyMore(item)) {
                return false;
            }

            var data = GetPowerUpData(item);
            var index = GetPowerUpOrConsumableNextIndex(item);
            var storageProvider = GameStorageManager.Instance;
            var player = storageProvider.Player;
            // Example: a Magnet with no record gets index 0 and a price of 1600, so a player
            // holding 1000 coins gets false.
            if (player.Coins >= data.Levels[index].Price) {
                player.Coins -= data.Levels[index].Price;
                // The reduced balance is written back through the Player setter before any item
                // record changes.
                storageProvider.Player = player;

                GA.API.Design.NewEvent("BuyItem:" + item.ToString());


                // A power-up keeps a single record, and its LevelIndex becomes
                // Levels[index].Level. A first purchase stores 1. From LevelIndex 2 the index is
                // 2, costing 14400 for a Magnet, and 3 is stored, after which CanBuyMore returns
                // false.
                if (IsPowerUp(item)) {
                    var powerUp = GameStorageManager.Instance.StoreItems
                        .Where(p => p.Type == item.GetHashCode())
                        .FirstOrDefault();
                    if (powerUp == null) {
                        powerUp = new StoreItem() {
                            Type = item.GetHashCode(),
                            LevelIndex = data.Levels[index].Level
                        };
                        GameStorageManager.Instance.AddStoreItem(powerUp);
                    }
                    else {
                        powerUp.LevelIndex = data.Levels[index].Level;
                        GameStorageManager.Instance.UpdatePowerUp(powerUp);
                    }
                    // Sends an event when the level just reached is 2 or 3.
                    if (powerUp.LevelIndex == 2) { EventTracker.Instance.SetEvent("UpgradePowerupToLv2", 1); }
                    if (powerUp.LevelIndex == 3) { EventTracker.Instance.SetEvent("UpgradePowerupToLv3", 1); }


                }
                else if (IsConsumable(item)) {
                    // Each consumable purchase adds its own record with LevelIndex 0. The count of
                    // these records is what the cap and the next index are based on.
                    var conusmable = new StoreItem() {
                        Type = item.GetHashCode(),
                        LevelIndex = 0
                    };
                    GameStorageManager.Instance.AddStoreItem(conusmable);
                }




                return true;
            }

            return false;
        }

        /// <summary>
        /// Grants a consumable without charging coins, under the same nine-record cap. Returns
        /// false for power-ups or when the cap is reached; otherwise returns AddStoreItem's result.
        /// </summary>
        public static bool AddConsumable(StoreItemType consumable) {
            if (IsConsumable(consumable) && CanBuyMore(consumable)) {
                return GameStorageManager.Instance.AddStoreItem(new StoreItem() {
                    Type = consumable.GetHashCode(),
                    LevelIndex = 0
                });

            }
            return false;
        }

        /// <summary>
        /// A type that is neither consumable nor power-up falls through to GetPowerUpNextIndex and
        /// gets -1.
        /// </summary>
        public static int GetPowerUpOrConsumableNextIndex(StoreItemType item) {
            return IsConsumable(item) ? GetConsumableNextIndex(item) : GetPowerUpNextIndex(item);
        }

        /// <summary>
        /// Returns the array index of the next level: 0 when there is no record, otherwise
        /// LevelIndex clamped to the last index, so a maxed Magnet at 3 gives 2. Returns -1 for a
        /// type that is not a power-up.
        /// </summary>
        public static int GetPowerUpNextIndex(StoreItemType powerUpType) {
            if (!IsPowerUp(powerUpType)) {
                return -1;
            }

            var items = GameStorageManager.Instance.StoreItems
               .Select(p => p)
               .Where(p => p.Type == powerUpType.GetHashCode());

            var powerUp = items.FirstOrDefault();

            if (powerUp != null) {
                return Math.Min(powerUp.LevelIndex, GetPowerUpData(powerUpType).Levels.Length - 1);
            }

            return 0;
        }

        /// <summary>
        /// Returns the stored count of this consumable clamped to 8. Since every slot has the same
        /// price, the clamp only keeps the index inside the array. Returns -1 for a type that is
        /// not a consumable.
        /// </summary>
        public static int GetConsumableNextIndex(StoreItemType consumableType) {
            if (!IsConsumable(consumableType)) {
                return -1;
            }


            var items = GameStorageManager.Instance.StoreItems
               .Select(p => p)
               .Where(p => p.Type == consumableType.GetHashCode());

            return Math.Min(items.Count(), GetPowerUpData(consumableType).Levels.Length - 1);
        }

        /// <summary>
        /// Together with IsPowerUp this splits the six StoreItemType values into two groups of
        /// three.
        /// </summary>
        public static bool IsConsumable(StoreItemType item) {
            return item == StoreItemType.PointsMultiplierConsumable
                || item == StoreItemType.HeadStartConsumable
                || item == StoreItemType.SecondChanceConsumable;
        }

        public static bool IsPowerUp(StoreItemType item) {
            return item == StoreItemType.TimeFreezePowerUp
                || item == StoreItemType.MagnetPowerUp
                || item == StoreItemType.DoubleCoinsPowerUp;
        }


        public void SetTestMode() {
        }


        /// <summary>
        /// Passes the product id unchanged to GoogleIAB.consumeProduct.
        /// </summary>
        public void ConsumeProduct(string productId) {
            GoogleIAB.consumeProduct(productId);
        }

        /// <summary>
        /// Resolves the store id to its ProductData and picks a payment path. When useFortumo is
        /// set and the product has both Fortumo fields, a payment request is sent; otherwise the
        /// Google store is used. RequestProducts only sends a request if none has succeeded yet,
        /// and the purchase does not wait for it. callback receives the success flag and result
        /// string from whichever path ran.
        /// </summary>
        public void BuyProduct(string productId, bool useFortumo, Action<bool, string> callback) {

            RequestProducts();

            var product = GetProductData(GetProductTypeById(productId));

            // Same test as ProductData.IsFortumoEnabled. The fifth to seventh packs leave these
            // fields null, so they always use the store.
            if (useFortumo && !string.IsNullOrEmpty(product.FortumoServiceId) &&
                !string.IsNullOrEmpty(product.FortumoInAppSecret)) {

                // The request is marked consumable, labelled "Coins", and uses the pack's Name as
                // productName.
                var request = new PaymentRequest {
                    serviceId = product.FortumoServiceId,
                    appSecret = product.FortumoInAppSecret,
                    productName = product.Name,
                    displayString = "Coins",
                    consumable = true
                };

                FortumoManager.Instance.MakePayment(request, callback);
            }
            else {
                buyProductInTheStore(productId, callback);
            }


        }

        /// <summary>
        /// Starts a consumable purchase through the IAP plugin and passes success and result on to
        /// callback. A null callback is allowed.
        /// </summary>
        private void buyProductInTheStore(string productId, Action<bool, string> callback) {
            IAP.purchaseConsumableProduct(productId, (success, result) => {
                if (callback != null) {
                    callback(success, result);
                }
            });
        }


    }


}
