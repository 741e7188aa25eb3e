/*
 * Runs in the editor too and, while WriteDescriptionToFile is false, appends all 14×4 upgrade
 * descriptions from WUP to Assets/RawData/Description2.txt, one per line.
 */
using UnityEngine;
using System.IO;

[ExecuteInEditMode]
public class DescriptionWriter : MonoBehaviour {


    public WeaponUpgradeProperty WUP;    
    public bool WriteDescriptionToFile;
    public TextAsset DescritionData;

    void Start()
    {
        
    }

    void Update()
    {
        if (!WriteDescriptionToFile)
        {
            

            for (int i = 0; i < 14; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    File.AppendAllText("Assets/RawData/Description2.txt", WUP.gunProp.Upgrade_Prop[i].Description[j] + "\n");
                    // Setting the flag stops further writes; clearing it again appends the whole
                    // list a second time.
                    WriteDescriptionToFile = true;
                }
            } 
        }
    }
}
