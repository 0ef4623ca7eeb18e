/*
 * Single-row SQLite table holding the database schema version, defaulting to 2.
 */
using System;
using SQLite;

namespace CyviRo.Android
{
    public class DatabaseSchema
    {
        [PrimaryKey]
        public int Version { get; set; } = 2;

        public DatabaseSchema()
        {
        }
    }
}
