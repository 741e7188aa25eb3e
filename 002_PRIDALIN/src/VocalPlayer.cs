/*
 * Plays the title sound one second after start and again on each click, with a two-second lockout
 * through CanPlayVocal.
 */
using UnityEngine;

public class VocalPlayer : MonoBehaviour 
{
	public SoundManager SM;

	public bool CanPlayVocal = true;

	// Use this for initialization
	void Start () 
	{
		Invoke("PlayVocalSound",1f);
	}
	
	void OnMouseUpAsButton()
	{
		if(CanPlayVocal)
		{
			SM.PlayTitleSound();
			
			CanPlayVocal = false;
			
			Invoke("ReEnableVocal",2f);
		}
	}

	void ReEnableVocal()
	{
		CanPlayVocal = true;
	}
	
	void PlayVocalSound()
	{
		if(CanPlayVocal)
		{
			SM.PlayTitleSound();
			
			CanPlayVocal = false;
			
			Invoke("ReEnableVocal",2f);
		}
	}
}
