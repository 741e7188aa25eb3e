/*
 * Editor helper: while CanSave is ticked, the next gizmo pass appends this object's local position
 * and scale as one text line, then clears CanSave so one tick writes one line; position (1.5, 0,
 * -2) and scale (1, 1, 1) give "1.5,0,-2#1,1,1".
 */
using UnityEngine;
using System.IO;
using System.Globalization;

public class WeaponSetter : MonoBehaviour {

	public Vector3 Position;
	public Vector3 Scale;
	
	public TextAsset WeaponPartData;
	
	public bool CanSave;

	void OnDrawGizmos () 
	{
		if( CanSave == true )
		{
			Position = transform.localPosition;
			Scale = transform.localScale;

			// Invariant culture: the decimal separator is always a period.
			string StrPos = Position.x.ToString(CultureInfo.InvariantCulture) + "," + Position.y.ToString(CultureInfo.InvariantCulture) + "," + Position.z.ToString(CultureInfo.InvariantCulture);
			string StrScal = Scale.x.ToString(CultureInfo.InvariantCulture) + "," + Scale.y.ToString(CultureInfo.InvariantCulture) + "," + Scale.z.ToString(CultureInfo.InvariantCulture);

			string StrPosScal = StrPos+"#"+StrScal+"\n";



			File.AppendAllText("Assets/_Scripts/UpGradeScript/WeaponUpgradeData.txt", StrPosScal );

			CanSave = false;

		}
	}

}
