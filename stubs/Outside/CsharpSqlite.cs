// Stand-in for the third-party csharp-sqlite (Community.CsharpSqlite), which can't be had here.
// Only what SQLiteDB.cs names: the Sqlite3.sqlite3 handle type, and the SQLiteClient namespace it imports.
namespace Community.CsharpSqlite
{
    public class Sqlite3
    {
        public class sqlite3
        {
        }
    }
}

namespace Community.CsharpSqlite.SQLiteClient
{
    // A namespace exists only through a type; nothing in it is used.
    internal static class SQLiteClientNamespace
    {
    }
}
