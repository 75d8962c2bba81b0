using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace WindowsPhoneDatabase
{
    public class Storage
    {
        /// <summary>
        /// Describes one table's settings: its primary key and whether that key is auto incremented.
        /// </summary>
        private class TableData
        {
            public string Name;
            public string PrimaryKeyName;
            public byte Increment;
        }

        private readonly Dictionary<string, TableData> tables = new Dictionary<string, TableData>();

        /// <summary>
        /// Tables live in the application's isolated storage, one file per table; the settings of
        /// each table are kept here once ensured.
        /// </summary>
        public Storage()
        {

        }

        /// <summary>
        /// Ensure a table exists in storage
        /// </summary>
        /// <typeparam name="T">Type of records to be stored</typeparam>
        /// <param name="tableName">Name of the table to ensure in storage</param>
        /// <param name="primaryKeyName">Name of the integer property or field to use as a primary key</param>
        public void EnsureTable<T>(string tableName, string primaryKeyName) where T : class
        {
            // A null or empty table name or key name makes the call do nothing, with no exception
            // thrown.
            if (string.IsNullOrEmpty(tableName)) return;
            if (string.IsNullOrEmpty(primaryKeyName)) return;
            TableData table;
            if (!tables.TryGetValue(tableName, out table))
                tables[tableName] = table = new TableData { Name = tableName };
            table.PrimaryKeyName = primaryKeyName;
            if (load<T>(tableName) == null) save(tableName, new T[0]);
        }

        /// <summary>
        /// Ensure parameters about a table are correct
        /// </summary>
        /// <param name="tableName">Name of the table</param>
        /// <param name="autoIncrement">Whether primary key should be auto incremented or not</param>
        public void EnsureParameters(string tableName, byte autoIncrement)
        {
            if (string.IsNullOrEmpty(tableName)) return;
            TableData table;
            if (!tables.TryGetValue(tableName, out table))
                tables[tableName] = table = new TableData { Name = tableName };
            table.Increment = autoIncrement;
        }
        
        public T[] Select<T>(string tableName) where T : class
        {
            if (string.IsNullOrEmpty(tableName)) return new T[0];
            return load<T>(tableName) ?? new T[0];
        }

        /// <summary>
        /// Select one record by its primary key
        /// </summary>
        /// <typeparam name="T">Type of records to select</typeparam>
        /// <param name="tableName">Name of the table of records</param>
        /// <param name="key">Value being matched against the primary key</param>
        /// <returns>The record if found, or null</returns>
        public T SelectKey<T>(string tableName, object key) where T : class
        {
            // Null is returned both for bad arguments and for a key that matches nothing, so a
            // caller cannot tell the two apart.
            if (string.IsNullOrEmpty(tableName)) return (T)null;
            if (key == null) return (T)null;
            if (!tables.ContainsKey(tableName)) return (T)null;
            return Select<T>(tableName).FirstOrDefault(r => keyOf(tableName, r) == Convert.ToInt64(key));
        }

        /// <summary>
        /// Insert a new record in the store
        /// </summary>
        /// <typeparam name="T">Type of records to use</typeparam>
        /// <param name="tableName">Name of the table to store the record in</param>
        /// <param name="record">The record of data to add to the database</param>
        /// <returns>True on success, or False</returns>
        public bool Insert<T>(string tableName, T record) where T : class
        {
            // Invalid arguments give the same false result as a failed store, so false alone does
            // not show which check failed.
            if (string.IsNullOrEmpty(tableName)) return false;
            if (record == null) return false;

            TableData table;
            if (!tables.TryGetValue(tableName, out table) || table.PrimaryKeyName == null) return false;
            List<T> rows = Select<T>(tableName).ToList();
            long key = keyOf(tableName, record);
            if (key == 0 && table.Increment != 0)
            {
                key = rows.Count == 0 ? 1 : rows.Max(r => keyOf(tableName, r)) + 1;
                setKey(tableName, record, key);
            }
            if (rows.Any(r => keyOf(tableName, r) == key)) return false;
            rows.Add(record);
            save(tableName, rows.ToArray());
            return true;
        }

        /// <summary>
        /// Update an existing record with new information
        /// </summary>
        /// <typeparam name="T">Type of records to use</typeparam>
        /// <param name="tableName">Name of the table to store the record in</param>
        /// <param name="record">The record of data to add to the database</param>
        /// <returns>True on success, or False</returns>
        public bool Update<T>(string tableName, T record) where T : class
        {
            // Update and Insert share the same argument checks.
            if (string.IsNullOrEmpty(tableName)) return false;
            if (record == null) return false;
            if (!tables.ContainsKey(tableName)) return false;
            T[] rows = Select<T>(tableName);
            int index = Array.FindIndex(rows, r => keyOf(tableName, r) == keyOf(tableName, record));
            if (index < 0) return false;
            rows[index] = record;
            save(tableName, rows);
            return true;
        }

        /// <summary>
        /// Delete a record from the store
        /// </summary>
        /// <typeparam name="T">Type of records to use</typeparam>
        /// <param name="tableName">Name of the table to store the record in</param>
        /// <param name="key">The primary key of the record to delete</param>
        /// <returns>True on success, or False</returns>
        public bool Delete<T>(string tableName, object key) where T : class
        {
            if (string.IsNullOrEmpty(tableName)) return false;
            // The key is taken as object, so its type is not checked against the table's integer
            // primary key.
            if (key == null) return false;
            if (!tables.ContainsKey(tableName)) return false;

            T[] rows = Select<T>(tableName);
            T[] kept = rows.Where(r => keyOf(tableName, r) != Convert.ToInt64(key)).ToArray();
            if (kept.Length == rows.Length) return false;
            save(tableName, kept);
            return true;
        }
        
        /// <summary>
        /// Load a collection of objects from the storage medium into memory
        /// </summary>
        /// <param name="tableName">Which table to load data from</param>
        /// <returns>An array of objects loaded from storage</returns>
        private T[] load<T>(string tableName) where T : class
        {
            // Null when the table has never been saved.
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (!store.FileExists(fileName(tableName))) return null;
                using (IsolatedStorageFileStream stream = store.OpenFile(fileName(tableName), FileMode.Open, FileAccess.Read))
                    return (T[])new DataContractSerializer(typeof(T[])).ReadObject(stream);
            }
        }

        /// <summary>
        /// Save an array of data orows to the storage medium
        /// </summary>
        /// <param name="tableName">Name of the table to store the rows in</param>
        /// <param name="rows">Raw set of rows to store</param>
        public void save<T>(string tableName, T[] rows) where T:class
        {
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            using (IsolatedStorageFileStream stream = store.OpenFile(fileName(tableName), FileMode.Create, FileAccess.Write))
                new DataContractSerializer(typeof(T[])).WriteObject(stream, rows);
        }

        private static string fileName(string tableName)
        {
            return tableName + ".table";
        }

        private MemberInfo keyMember(string tableName, Type type)
        {
            string name = tables[tableName].PrimaryKeyName;
            return (MemberInfo)type.GetProperty(name) ?? type.GetField(name);
        }

        private long keyOf(string tableName, object record)
        {
            MemberInfo member = keyMember(tableName, record.GetType());
            object value = member is PropertyInfo ? ((PropertyInfo)member).GetValue(record) : ((FieldInfo)member).GetValue(record);
            return Convert.ToInt64(value);
        }

        private void setKey(string tableName, object record, long key)
        {
            MemberInfo member = keyMember(tableName, record.GetType());
            if (member is PropertyInfo) ((PropertyInfo)member).SetValue(record, Convert.ChangeType(key, ((PropertyInfo)member).PropertyType));
            else ((FieldInfo)member).SetValue(record, Convert.ChangeType(key, ((FieldInfo)member).FieldType));
        }
    }
}
