/*
 * Wraps a local iBoxDB database stored under Unity's persistent data path and exposes the game's
 * saved data through one lazily created shared instance. Instance builds the object on first use.
 * The constructor declares seven tables keyed on Id and then opens the AutoBox that every property
 * and method queries. Settings, Player, HighScore and LastAndroidIAP each read their first stored
 * row and write through update-or-insert logic. Store items are kept as one row per owned unit, so
 * counting and using consumables is done by counting and deleting rows of a given type.
 */
using System;
using System.IO;
using GameStore;
using Assets.Storage.Models;
using Assets.Scripts.Storage.Models;
using System.Linq;

namespace Assets.Storage
{
    public class GameStorageManager
    {
        #region Private Fields

        /// <summary>
        /// Passed, together with the persistent data path, to the iBoxDB LocalServer.DB
        /// constructor.
        /// </summary>
        private const int databaseLocalAddress = 1478;

        /// <summary>
        /// Server handle used to configure tables before Open; database is the AutoBox returned by
        /// Open and is used for every read and write.
        /// </summary>
        private readonly iBoxDB.LocalServer.DB server;
        private readonly iBoxDB.LocalServer.DB.AutoBox database;

        /// <summary>
        /// Backing field for the lazily created object returned by Instance.
        /// </summary>
        private static GameStorageManager instance;

        #endregion

        #region Private Const

        private const string DEBUG_TAG = "Assets.Storage.GameStorageManager => ";
        /// <summary>
        /// These names are used both when declaring tables and as arguments to Insert, Update,
        /// Delete and SelectKey. The getters' query strings spell the same names literally, so a
        /// rename must change both places.
        /// </summary>
        private const string playerTableName = "Player";
        private const string storeItemTableName = "StoreItem";
        private const string settingsTableName = "Settings";
        private const string challengeTableName = "Challenge";
        private const string scoreHistoryTableName = "ScoreHistory";
        private const string highScoreTableName = "HighScore";
        private const string androidIAPTableName = "AndroidIAP";

        #endregion

        #region Constructors

        /// <summary>
        /// Private, so the object is only built through Instance. Tables are declared on the server
        /// config before MinConfig and Open, and the box returned by Open is kept for the object's
        /// lifetime.
        /// </summary>
        private GameStorageManager()
        {
            string path = UnityEngine.Application.persistentDataPath;
            this.server = new iBoxDB.LocalServer.DB(databaseLocalAddress, UnityEngine.Application.persistentDataPath);
            configureDatabase();
            this.server.MinConfig();
            this.database = server.Open();
        }

        #endregion

        #region Properties and Indexers

        /// <summary>
        /// Counts the stored SecondChanceConsumable rows. Each row is one unit, so this drops by
        /// one with every successful UseConsumable call for that type.
        /// </summary>
        public int ContinuesRemaining
        {
            get
            {
                return GetTotalItemCount(GameStoreManager.StoreItemType.SecondChanceConsumable);
            }
        }

        /// <summary>
        /// Called from the constructor before Open, so every model type has a table with Id as its
        /// key when the box is created.
        /// </summary>
        private void configureDatabase()
        {
            this.server.GetConfig().EnsureTable<Player>(playerTableName, "Id");
            this.server.GetConfig().EnsureTable<StoreItem>(storeItemTableName, "Id");
            this.server.GetConfig().EnsureTable<Settings>(settingsTableName, "Id");
            this.server.GetConfig().EnsureTable<Challenge>(challengeTableName, "Id");
            this.server.GetConfig().EnsureTable<ScoreHistory>(scoreHistoryTableName, "Id");
            this.server.GetConfig().EnsureTable<HighScore>(highScoreTableName, "Id");
            this.server.GetConfig().EnsureTable<AndroidIAP>(androidIAPTableName, "Id");
        }

        #region GameStorageManager Settings

        /// <summary>
        /// Gets or sets the settings.
        /// </summary>
        /// <value>
        /// The settings.
        /// </value>
        public Settings Settings
        {
            get
            {
                // Reads the first row. When none is stored, it returns a default with Id 1 and
                // HasPlayedTutorial false; that default is not saved until it is assigned back.
                Settings setting = this.database.Select<Settings>("from Settings").FirstOrDefault();
                if (setting == null)
                {
                    setting = new Settings()
                    {
                        Id = 1,
                        HasPlayedTutorial = false
                    };
                }
                return setting;
            }
            set
            {
                if (value == null)
                    return;
                bool inserted = false, updated = false;
                // The record is looked up by key 1. On the first save the value's Id is forced to
                // 1, so later saves find the row and take the update path.
                if (this.database.SelectKey<Settings>(settingsTableName, 1) == null)
                {
                    value.Id = 1;
                    inserted = this.database.Insert<Settings>(settingsTableName, value);
                }
                else
                {
                    updated = this.database.Update<Settings>(settingsTableName, value);
                }
                UnityEngine.Debug.Log("GameStorageManager.Settings setter inserted(" + inserted + "), updated(" + updated + "), Id = " + value.Id);
            }
        }

        #endregion

        #region Player

        /// <summary>
        /// Gets or sets the player.
        /// </summary>
        /// <value>
        /// The player.
        /// </value>
        public Player Player
        {
            get
            {
                // Reads the first player row. The default returned for an empty table has Id 0 and
                // is not saved.
                Player player = this.database.Select<Player>("from " + playerTableName).FirstOrDefault();
                if (player == null)
                {
                    player = new Player()
                    {
                        Id = 0,
                        Coins = 0,
                        Level = 0,
                        Name = playerTableName,
                        UserId = string.Empty,
                        DeviceId = string.Empty,
                        FacebookId = string.Empty,
                        NotificationEnabled = true
                    };
                }
                return player;
            }
            set
            {
                if (value == null)
                    return;
                // When no row has the new value's Id, the current player's row is removed before
                // the insert, which keeps a single player row. Example: stored Id 5 and assigned
                // Id 7 means row 5 is deleted and row 7 inserted. With an empty table, the
                // getter's default turns this into a delete of key 0.
                if (this.database.SelectKey<Player>(GameStorageManager.playerTableName, value.Id) == null)
                {
                    this.database.Delete(playerTableName, this.Player.Id);
                    this.database.Insert<Player>(playerTableName, value);
                }
                else
                {
                    this.database.Update<Player>(playerTableName, value);
                }
            }
        }

        #endregion

        #region StoreItem

        /// <summary>
        /// Gets the store items.
        /// </summary>
        /// <value>
        /// The store items.
        /// </value>
        public StoreItem[] StoreItems
        {
            get
            {
                return this.database.Select<StoreItem>("from StoreItem").ToArray();
            }
        }

        #endregion

        #region Challenge

        /// <summary>
        /// Gets the challenges.
        /// </summary>
        /// <value>
        /// The challenges.
        /// </value>
        public Challenge[] Challenges
        {
            get
            {
                return this.database.Select<Challenge>("from Challenge").ToArray();
            }
        }

        #endregion

        #region Score

        /// <summary>
        /// Gets the score.
        /// </summary>
        /// <value>
        /// The score.
        /// </value>
        public ScoreHistory[] Scores
        {
            get
            {
                return this.database.Select<ScoreHistory>("from ScoreHistory").ToArray();
            }
        }

        #endregion

        #region High Score

        /// <summary>
        /// Gets or sets the high score.
        /// </summary>
        /// <value>
        /// The high score.
        /// </value>
        public HighScore HighScore
        {
            get
            {
                // Returns null when no high score has been stored, unlike the other single-record
                // getters.
                return this.database.Select<HighScore>("from HighScore").FirstOrDefault();
            }
            set
            {
                if (value == null)
                    return;
                // Id is fixed to 1 and Date is stamped with local time on every save, overwriting
                // whatever the caller set.
                value.Id = 1;
                value.Date = DateTime.Now;
                // If key 1 is missing, any other high score row found by the getter is deleted
                // first, so only one row remains after the insert.
                if (this.database.SelectKey<HighScore>(highScoreTableName, value.Id) == null)
                {
                   HighScore highScore = this.HighScore;

                    if (highScore != null)
                        this.database.Delete(highScoreTableName, highScore.Id);

                    this.database.Insert<HighScore>(highScoreTableName, value);
                }
                else
                {
                    this.database.Update<HighScore>(highScoreTableName, value);
                }
            }
        }

        #endregion

        #region AndroidIAP

        /// <summary>
        /// Gets or sets the last known android in app purchase.
        /// </summary>
        /// <value>
        /// The last known android in app purchase.
        /// </value>
        public AndroidIAP LastAndroidIAP
        {
            get
            {
                // Returns an empty AndroidIAP when nothing is stored; that object is not saved.
                AndroidIAP androidIAP = this.database.Select<AndroidIAP>("from AndroidIAP").FirstOrDefault();
                if (androidIAP == null)
                {
                    androidIAP = new AndroidIAP();
                }
                return androidIAP;
            }
            set
            {
                if (value == null)
                    return;
                // The existence check uses key 1, while the insert and update use the value's own
                // Id.
                if (this.database.SelectKey<AndroidIAP>(GameStorageManager.androidIAPTableName, 1) == null)
                {
                    this.database.Insert<AndroidIAP>(androidIAPTableName, value);
                }
                else
                {
                    this.database.Update<AndroidIAP>(androidIAPTableName, value);
                }
            }
        }

        #endregion

        #endregion

        #region Database Record Manager

        /// <summary>
        /// Adds the store item to the store items table.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns></returns>
        public bool AddStoreItem(StoreItem item)
        {
            // Ids are assigned as one more than the largest stored Id: Ids 1, 2 and 5 give 6, and
            // an empty table gives 1. The item must not be null.
            StoreItem[] items = this.StoreItems;
            if (items != null && items.Length > 0)
            {
                item.Id = items.Select(s => s.Id).Max() + 1;
            }
            else
            {
                item.Id = 1;
            }
            return this.database.Insert<StoreItem>(storeItemTableName, item);
        }

        /// <summary>
        /// Updates the power up. We use this method to update power ups usage, in terms of Decrement and Increment.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns></returns>
        public bool UpdatePowerUp(StoreItem item)
        {
            // Writes the item over the row with the same Id and returns the library's result.
            return this.database.Update<StoreItem>(storeItemTableName, item);
        }

        public bool DeleteStoreItem(StoreItem item)
        {
            // Removes by Id only; the item's other fields are not compared.
            return this.database.Delete(storeItemTableName, item.Id);
        }

        public bool DeleteScore(ScoreHistory item)
        {
            return this.database.Delete(scoreHistoryTableName, item.Id);
        }

        /// <summary>
        /// Reads all store items through the shared instance, keeps those whose Type equals
        /// itemType.GetHashCode(), and counts them.
        /// </summary>
        public int GetTotalItemCount(GameStoreManager.StoreItemType itemType)
        {
            var query = from p in GameStorageManager.Instance.StoreItems
                        select p into item
                        where item.Type == itemType.GetHashCode()
                        select item;
            if (query == null)
                return 0;
            return query.Count();
        }

        public bool UseConsumable(GameStoreManager.StoreItemType itemType)
        {
            // Uses the same Type match as GetTotalItemCount and deletes the first matching row.
            // First throws InvalidOperationException when nothing matches, so a zero count from
            // GetTotalItemCount means this call will fail.
            var query = from p in GameStorageManager.Instance.StoreItems
                        select p into item
                        where item.Type == itemType.GetHashCode()
                        select item;
            return DeleteStoreItem(query.First());
        }

        #endregion

        #region Singleton

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>
        /// The instance.
        /// </value>
        public static GameStorageManager Instance
        {
            // Creates the manager, and so opens the database, on the first read; later reads
            // return the same object.
            get
            {
                if (instance == null)
                {
                    instance = new GameStorageManager();
                    Xamarin_IL2CPP_MakeSureClassesAreLinked();
                }
                return instance;
            }
        }

        /// <summary>
        /// The calls sit behind a check that the current tick count is zero, so normal runs skip
        /// them while the method still references FileStream, File, string.Intern and Thread.Sleep.
        /// </summary>
        private static void Xamarin_IL2CPP_MakeSureClassesAreLinked()
        {
            if (DateTime.Now.Ticks == 0)
            {
                new FileStream(string.Empty, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
                new FileStream(string.Empty, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite, 1, false);
                File.Delete(FileAccess.ReadWrite.ToString());
                File.Exists(FileShare.ReadWrite.ToString());
                string.Intern(FileOptions.None.ToString());
                System.Threading.Thread.Sleep(FileMode.OpenOrCreate.GetHashCode());
            }
        }

        #endregion
    }
}
