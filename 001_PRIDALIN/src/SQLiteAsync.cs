/*
 * Holds a private SQLiteDB reference that starts as null.
 */
using UnityEngine;

public class SQLiteAsync 
{
    private SQLiteDB db = null;
}
