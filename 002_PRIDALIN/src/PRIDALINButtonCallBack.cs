using UnityEngine;

public class PRIDALINButtonCallBack : MonoBehaviour 
{
	Material material;
	void Start()
	{
		// Renderer.material gives this object its own instance, so the color change stays on this
		// button.
		material = GetComponent<Renderer>().material;
	}
	
	public void C_OnMouseDown()
	{
		material.color = PRIDALINAdsScreen._ActiveColor;
	}
	
	public void C_OnMouseUp()
	{
		material.color = PRIDALINAdsScreen._NormalColor;
	}
}
