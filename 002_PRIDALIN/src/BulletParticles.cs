using UnityEngine;

public class BulletParticles : MonoBehaviour {
	public ParticleSystem PS;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	void ShowBulletShell(){
		PS.Play();
		// Switches the object off once the emitted shells have lived out their lifetime.
		Invoke("DisableShellParticles",PS.startLifetime);
	}
	void DisableShellParticles(){
		PS.Stop();
		this.gameObject.SetActive(false);
	}
}
