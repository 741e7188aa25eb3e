/*
 * Lazily finds or creates one SQLiteManager component on a GameObject named "SQLiteManager" and
 * keeps it across scene loads. It hands out one SQLiteAsync for each name.
 */
using UnityEngine;
using System.Collections.Generic;

public class SQLiteManager : MonoBehaviour {
    
    private Dictionary<string, SQLiteAsync> dbs = new Dictionary<string, SQLiteAsync>();
    

    private SQLiteManager()
    { }
 
    static SQLiteManager instance = null;
    public SQLiteAsync GetSQLiteAsync(string name)
    {
        // The first request for a name creates its entry, and later calls with that name return
        // the same object.
        if (!dbs.ContainsKey(name))
        {
            dbs[name] = new SQLiteAsync();
        }
        return dbs[name];
    }

	public static SQLiteManager Instance
	{
		get
		{
			if( instance == null )
			{
				GameObject obj = GameObject.Find("SQLiteManager");
				if (obj == null)
				{
					obj = new GameObject("SQLiteManager");
				}
				instance = obj.GetComponent< SQLiteManager >();
				if( instance == null )
				{
					instance = obj.AddComponent("SQLiteManager") as SQLiteManager;
				}
			}
			return instance;
		}
	}

	void Start()
    {
		// Keeps the manager and its dictionary alive when scenes change.
		DontDestroyOnLoad (this.gameObject);
    }
}
