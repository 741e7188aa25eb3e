using UnityEngine;

[ExecuteInEditMode]
public class MeshRemover : MonoBehaviour {

    public bool DeleteAllSavedData;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	/// <summary>
	/// Removes MeshColliders from all loaded GameObjects; DestroyImmediate is the call that works
	/// outside play mode.
	/// </summary>
	void RemoveMeshCollider(){


		foreach (GameObject go in FindObjectsOfType(typeof(GameObject)))
		{
			if (go.GetComponent<MeshCollider>())
			{
			    DestroyImmediate(go.GetComponent<MeshCollider>());
			    if (!go.GetComponent<MeshCollider>())
			    {
			    }
			    
            }
		}
	}
	
}
