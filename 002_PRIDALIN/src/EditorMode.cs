/*
 * Runs in the editor too, each frame writing this object's name into UIPA.UpgradePartNameArray at
 * slot Index.
 */
using UnityEngine;
using System;
[ExecuteInEditMode]	
public class EditorMode : MonoBehaviour
{
	public UpgradeInPlayArea UIPA;
    public string MyName;
    public Vector3 MyPosition;
    public Vector3 MyScale;
    public int Index;

    public bool [] PartsArray;
    
	void Update()
	{
		UIPA.UpgradePartNameArray[Index]= gameObject.name;
	}

}
