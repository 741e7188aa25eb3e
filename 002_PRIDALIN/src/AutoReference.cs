using UnityEngine;

[ExecuteInEditMode]
public class AutoReference : MonoBehaviour {

    

	
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
