using System;

namespace WindowsPhoneDatabase
{
    public class Storage
    {
        /// <summary>
        /// Describes one table's settings, but no member of Storage creates or reads a TableData.
        /// </summary>
        private class TableData
        {
            public string Name;
            public string PrimaryKeyName;
            public byte Increment;
        }

        /// <summary>
        /// Holds no state: every call below works only on its arguments and nothing is kept between
        /// calls.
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
        }

        /// <summary>
        /// Ensure parameters about a table are correct
        /// </summary>
        /// <param name="tableName">Name of the table</param>
        /// <param name="autoIncrement">Whether primary key should be auto incremented or not</param>
        public void EnsureParameters(string tableName, byte autoIncrement)
        {
            // The autoIncrement value is accepted but not checked or kept.
            if (string.IsNullOrEmpty(tableName)) return;
        }
        
        public T[] Select<T>(string tableName) where T : class
        {
            // Returns null rather than an empty array, so callers must check for null before
            // reading a length or looping.
            return null;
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
            return null;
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

            return false;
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
            // Update and Insert share the same argument checks and the same false result for any
            // input.
            if (string.IsNullOrEmpty(tableName)) return false;
            if (record == null) return false;
            return false;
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

            return false;
        }
        
        /// <summary>
        /// Load a collection of objects from the storage medium into memory
        /// </summary>
        /// <param name="tableName">Which table to load data from</param>
        /// <returns>An array of objects loaded from storage</returns>
        private T[] load<T>(string tableName) where T : class
        {
            // Always null, so any caller of load must treat a null result as no rows.
            T[] rows = null;
            return rows;
        }

        /// <summary>
        /// Save an array of data orows to the storage medium
        /// </summary>
        /// <param name="tableName">Name of the table to store the rows in</param>
        /// <param name="rows">Raw set of rows to store</param>
        public void save<T>(string tableName, T[] rows) where T:class
        {
        }
    }
}
