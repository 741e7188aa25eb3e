using UnityEngine;

public class CFX_AutodestructWhenNoChildren : MonoBehaviour {
		
	void Update ()
	{
		#if UNITY_3_5
		if(transform.GetChildCount() == 0) GameObject.Destroy(gameObject);
		#else
		if(transform.childCount == 0) GameObject.Destroy(gameObject);
		#endif
	}
}
