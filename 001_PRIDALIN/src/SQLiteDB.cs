/*
 * Holds one private Community.CsharpSqlite database handle, db, and nothing else.
 */
using UnityEngine;

using Community.CsharpSqlite;
using Community.CsharpSqlite.SQLiteClient;

public class SQLiteDB {
    Sqlite3.sqlite3 db;
}
