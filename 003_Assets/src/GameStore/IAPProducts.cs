/*
 * Defines the seven real-money coin packs. ProductData holds one pack's store id, display text,
 * price label, coin count and optional Fortumo credentials. GetIAPProducts returns a new array of
 * the packs on every call. GameStoreManager caches that array, matches Id against store product
 * ids, and reads the Fortumo fields to choose a payment path.
 */
using Prime31;

namespace GameStore {
    /// <summary>
    /// Price is a preformatted display string and is not used in any arithmetic here.
    /// </summary>
    public struct ProductData {
        public string Id;
        public string Name;
        public string Description;
        public string Price;
        public int Amount;
        public int Coins;

        public string FortumoServiceId;
        public string FortumoInAppSecret;

        /// <summary>
        /// True only when both Fortumo fields are non-empty. BuyProduct repeats this same check
        /// inline.
        /// </summary>
        public bool IsFortumoEnabled() {
            return !string.IsNullOrEmpty(FortumoServiceId) && !string.IsNullOrEmpty(FortumoInAppSecret);
        }
    };

    public class IAPProducts {

        /// <summary>
        /// Creates new structs on each call, so changing a returned array does not affect later
        /// calls. GameStoreManager.Products keeps one shared copy.
        /// </summary>
        public static ProductKeyValue[] GetIAPProducts() {
            var products = new[]{
                new ProductKeyValue {
                    // Id is the product id that RequestProducts sends and GetProductTypeById
                    // matches. Name is used as productName in a Fortumo request.
                    Value = new ProductData {
                        FortumoServiceId = "YOUR_FORTUMO_SERVICE_ID_1",
                        FortumoInAppSecret = "YOUR_FORTUMO_IN_APP_SECRET_1",
                        Id = "infinity.coinspack.firstpack",
                        Name = "4.000",
                        Description = "4.000 Coins",
                        Price = "$0.99",
                        Amount = 1,
                        Coins = 4000,
                    },
                },
                new ProductKeyValue {
                    Key = ProductType.SecondCoinsPack,
                    Value = new ProductData {
                        FortumoServiceId = "YOUR_FORTUMO_SERVICE_ID_2",
                        FortumoInAppSecret = "YOUR_FORTUMO_IN_APP_SECRET_2",
                        Id = "infinity.coinspack.secondpack",
                        Name = "9.000",
                        Description = "9.000 Coins",
                        Price = "$1.99",
                        Amount = 2,
                        Coins = 9000,
                    },
                },
                new ProductKeyValue {
                    Key = ProductType.ThirdCoinsPack,
                    Value = new ProductData {
                        FortumoServiceId = "YOUR_FORTUMO_SERVICE_ID_3",
                        FortumoInAppSecret = "YOUR_FORTUMO_IN_APP_SECRET_3",
                        Id = "infinity.coinspack.thirdpack",
                        Name = "25.000",
                        Description = "25.000 Coins",
                        Price = "$4.99",
                        Amount = 5,
                        Coins = 25000,
                    },
                },
                new ProductKeyValue {
                    Key = ProductType.FourthCoinsPack,
                    Value = new ProductData {
                        FortumoServiceId = "YOUR_FORTUMO_SERVICE_ID_4",
                        FortumoInAppSecret = "YOUR_FORTUMO_IN_APP_SECRET_4",
                        Id = "infinity.coinspack.fourthpack",
                        Name = "55.000",
                        Description = "55.000 Coins",
                        Price = "$9.99",
                        Amount = 10,
                        Coins = 55000,
                    },
                },
                new ProductKeyValue {
                    Key = ProductType.FifthCoinsPack,
                    Value = new ProductData {
                        Id = "infinity.coinspack.fifthpack",
                        Name = "80.000",
                        Description = "80.000 Coins",
                        Price = "$14.99",
                        Amount = 15,
                        Coins = 80000,
                    },
                },
                new ProductKeyValue {
                    Key = ProductType.SixthCoinsPack,
                    Value = new ProductData {
                        Id = "infinity.coinspack.sixthpack",
                        Name = "250.000",
                        Description = "250.000 Coins",
                        Price = "$39.99",
                        Amount = 40,
                        Coins = 250000,
                    },
                },
                new ProductKeyValue {
                     Key = ProductType.SeventhCoinsPack,
                    Value = new ProductData {
                        Id = "infinity.coinspack.seventhpack",
                        Name = "400.000",
                        Description = "400.000 Coins",
                        Price = "$59.99",
                        Amount = 60,
                        Coins = 400000,
                    },
                }
            };

            // Only the first four packs set Fortumo fields. The last three leave them null, so
            // IsFortumoEnabled is false for them.
            return products;
        }
    }

}
