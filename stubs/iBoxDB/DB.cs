// Stand-in for the iBoxDB database (outside code, not rebuilt): a thin adapter handing every call to WindowsPhoneDatabase.Storage, the project's table store.
using System;
using System.Collections.Generic;
using WindowsPhoneDatabase;

namespace iBoxDB.LocalServer
{
    public class DB
    {
        readonly Storage storage = new Storage();
        readonly Config config;

        // The table store keeps its own files, so the address and path only name this database.
        public DB(long localAddress, string path)
        {
            config = new Config(storage);
        }

        public Config GetConfig() => config;

        // The table store needs no memory settings.
        public Config MinConfig() => config;

        public AutoBox Open() => new AutoBox(storage, config);

        public class Config
        {
            readonly Storage storage;
            internal readonly Dictionary<string, Func<object, bool>> deleters = new Dictionary<string, Func<object, bool>>();

            internal Config(Storage storage) { this.storage = storage; }

            public void EnsureTable<T>(string tableName, string keyName) where T : class
            {
                storage.EnsureTable<T>(tableName, keyName);
                deleters[tableName] = key => storage.Delete<T>(tableName, key);
            }
        }

        public class AutoBox
        {
            readonly Storage storage;
            readonly Config config;

            internal AutoBox(Storage storage, Config config) { this.storage = storage; this.config = config; }

            // Queries are of the form "from Table".
            public T[] Select<T>(string query) where T : class
            {
                string[] words = query.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                int from = Array.FindIndex(words, w => w.Equals("from", StringComparison.OrdinalIgnoreCase));
                return storage.Select<T>(words[from + 1]) ?? new T[0];
            }

            public T SelectKey<T>(string tableName, object key) where T : class => storage.SelectKey<T>(tableName, key);
            public bool Insert<T>(string tableName, T record) where T : class => storage.Insert(tableName, record);
            public bool Update<T>(string tableName, T record) where T : class => storage.Update(tableName, record);
            public bool Delete(string tableName, object key) => config.deleters[tableName](key);
        }
    }
}
