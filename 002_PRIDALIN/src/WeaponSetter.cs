using UnityEngine;
using System.IO;

/// <summary>
/// Editor helper that appends the local position and scale as "x,y,z#x,y,z" lines to the weapon
/// upgrade data file.
/// </summary>
public class WeaponSetter : MonoBehaviour {

	public Vector3 Position;
	public Vector3 Scale;
	
	public TextAsset WeaponPartData;
	
	public bool CanSave;

	void OnDrawGizmos () 
	{
		// CanSave is reset after one write, so each tick of the flag appends exactly one line.
		if( CanSave == true )
		{
			Position = transform.localPosition;
			Scale = transform.localScale;

			// The number format follows the current culture, so the decimal separator can vary
			// between machines.
			string StrPos = Position.x.ToString() + "," + Position.y.ToString() + "," + Position.z.ToString();
			string StrScal = Scale.x.ToString() + "," + Scale.y.ToString() + "," + Scale.z.ToString();

			string StrPosScal = StrPos+"#"+StrScal+"\n";



			File.AppendAllText("Assets/_Scripts/UpGradeScript/WeaponUpgradeData.txt", StrPosScal );

			CanSave = false;

		}
	}

}
