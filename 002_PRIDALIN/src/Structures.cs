/*
 * Data for weapon upgrades: UpgradeProperty holds one upgrade's name, price and description
 * arrays, function name and current upgrade number, and GunProperty holds an array of them.
 * GunProperty turns itself into nested Hashtables, then JSON text, ASCII bytes and a compressed
 * byte array, and Deserialize walks the same chain backwards with the same key names.
 * GunPartProperty only groups scene references and per-part arrays for the inspector.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using ANMiniJSON;

[System.Serializable]
public class UpgradeProperty
{
	public string Name;
	public int[] price;
	public string[] Description;
	
	public  string FunctionName;
	public int	CurrentUpgradNo;
	
	/// <summary>
	/// Copies the arrays with Array.Clone, so changing an entry in the copy leaves the source
	/// unchanged; the strings are immutable and can be shared.
	/// </summary>
	public UpgradeProperty Clone()
	{
		UpgradeProperty temp = new UpgradeProperty();
		temp.Name = Name;
		temp.price = (int[])price.Clone();
		temp.Description = (string[])Description.Clone();
		temp.FunctionName = FunctionName;	
		temp.CurrentUpgradNo = CurrentUpgradNo;
		return temp;
	}
	public Hashtable ToHashTable()
	{
		Hashtable data = new Hashtable();
		data["Name"]= Name;
		data["price"]= price;
		data["Description"] = Description;
		data["FunctionName"] = FunctionName;
		data["CurrentUpgradNo"] = CurrentUpgradNo;
		return data;
	}
	/// <summary>
	/// Expects the dictionary shape that ToHashTable writes; a missing key throws
	/// KeyNotFoundException and a value of another type throws InvalidCastException.
	/// </summary>
	public static UpgradeProperty Deserialize(Dictionary<string,object> lvl1)
	{
		UpgradeProperty data = new UpgradeProperty();
		data.Name= (string)lvl1["Name"];
		List<object> priceList = (List<object>)lvl1["price"];
		// Numbers are parsed from their text form, so any boxed numeric type the JSON parser
		// returns works; text that is not a whole number makes int.Parse throw.
		data.price = new int[priceList.Count];
		for( int i=0; i < data.price.Length; i++)
			data.price[i]= int.Parse(priceList[i].ToString());
		List<object> descriptionList = (List<object>)lvl1["Description"];
		data.Description = new string[descriptionList.Count];
		for( int i=0; i < data.Description.Length; i++)
			data.Description[i]= (string)descriptionList[i];
		data.FunctionName = (string)lvl1["FunctionName"];	
		data.CurrentUpgradNo = int.Parse(lvl1["CurrentUpgradNo"].ToString());
		
		return data;
	}
	
}

[System.Serializable]
public class GunProperty
{
	public UpgradeProperty[] Upgrade_Prop;
	
	
	
	public GunProperty Clone()
	{
		GunProperty temp= new GunProperty();
		temp.Upgrade_Prop = new UpgradeProperty[Upgrade_Prop.Length];
		// Each UpgradeProperty is cloned too, so the two GunProperty instances share none of them.
		for( int i=0; i < Upgrade_Prop.Length; i++)
			temp.Upgrade_Prop[i] = Upgrade_Prop[i].Clone();
		return temp;
	}
	
	public Hashtable ToHashTable()
	{
		List<Hashtable> lvl1 = new List<Hashtable>();
		for( int i=0; i < Upgrade_Prop.Length ; i++)
		{
			lvl1.Add( Upgrade_Prop[i].ToHashTable() );
		}
		Hashtable data = new Hashtable();
		data["Upgrade_Prop"]= lvl1.ToArray();
		lvl1.Clear();
		lvl1=null;
		return data;
	}
	
	
	/// <summary>
	/// Encoding.ASCII turns any non-ASCII character into '?', so names and descriptions survive a
	/// round trip only when they are plain ASCII.
	/// </summary>
	public byte[] Serialized()
	{
		string strData = Json.Serialize(ToHashTable());
		return Zipper.Compress(System.Text.Encoding.ASCII.GetBytes(strData));
	}
	
	public static GunProperty Deserialize(byte[] data)
	{
		string strData = System.Text.Encoding.ASCII.GetString(Zipper.Decompress(data));
		Dictionary<string,object> lvl1 = (Dictionary<string,object>)Json.Deserialize(strData);
		
		
		
		
		GunProperty NewGunProp = new GunProperty();
		List<object> list = (List<object>)lvl1[("Upgrade_Prop")];
		NewGunProp.Upgrade_Prop = new UpgradeProperty[list.Count];
		for( int i =0; i < list.Count ; i++)
		{
			NewGunProp.Upgrade_Prop[i]= UpgradeProperty.Deserialize((Dictionary<string,object>)list[i]);
		}
		list.Clear();
		
		
		return NewGunProp;
	}
	
	
}



[System.Serializable]
public class GunPartProperty
{
	public string Name;

	public GameObject GunPart;
	public Texture[] GunPartUpgradeTextureArray;

	public Vector3[] PartPositionArray;
	public Vector3[] PartScaleArray;

	public GameObject UpgradeButton;
	public GameObject UpgradeButtonTexture;
	public GameObject BarScaler;


}
