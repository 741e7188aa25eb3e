/*
 * Applies the saved weapon upgrades to the live game objects each time this play-area component is
 * enabled. SetCurrentUpgrade reads the static levels on WeaponUpgradeProperty and pushes the
 * derived values into the player, weapon, UI, launcher and pellet controllers. Every stat is gated
 * on a level above zero, so a level of 0 leaves whatever value that controller already holds.
 * Disabling the component hands the weapon back through WeaponSwitcher and cancels two pending
 * invokes. GunSwitching moves the main weapon between the play-area and upgrade parents.
 */
using UnityEngine;



/// <summary>
/// Serializable so the Inspector can edit each part's per-level position and scale arrays.
/// </summary>
[System.Serializable]
public class GunPartPropertyInPlayArea
{
	public string Name;
	
	public Vector3 [] GunPartPosition;

	public Vector3 [] GunPartScaling;
}

public class UpgradeInPlayArea : MonoBehaviour 
{

	public PlayerController PC;

	public ButtonClickValidation BCV;

	public UIController UIC;

	public WeaponController WC;

 public MobileJoystick CJS;

	/// <summary>
	/// Seconds taken off the shot delay for each fire-rate level.
	/// </summary>
	private float DelayOfEachShot=0.05f;

	/// <summary>
	/// Seconds taken off the reload time for each reload-speed level.
	/// </summary>
	private float ReloadingDelay=0.5f;

	/// <summary>
	/// Indexed by HealthUpgrade - 1, so level 1 reads element 0.
	/// </summary>
	public float[] PlayerDamageFactor;

	public float[] ZombieDamageFactor;
	
	public GameObject[] DefaultPallets;

	public GameObject[] TargetPalletsLeft;
	
	public GameObject[] TargetPalletsRight;

	public GameObject [] NoOfPalletsArray;

	public GunPartPropertyInPlayArea[] GunInPayArea;

	public string[] UpgradePartNameArray;

	public WeaponSwitcher WS;

	public LaunchersFromMainGun[] Launcher;
	
	public GameObject MainWeapon;


	public GameObject PlayAreaParent;

	public GameObject UpgradeParent;

	public GameObject PowerParent;

	public Vector3 PlayAreaPosition;

	public Vector3 PlayAreaScale;

	public Vector3 UpgradePosition;

	public Vector3 UpgradeScale;

	public PelletsController PelControlll;

	// Use this for initialization
	void Start () 
	{





	}
		
	/// <summary>
	/// The upgrades are reapplied on every enable, so levels bought while this object was inactive
	/// take effect on the next enable.
	/// </summary>
	void OnEnable()
	{

		CJS.enabled=true;
		SetCurrentUpgrade();

		// Reaches every child of PowerParent that has a ResetRemianingPower method;
		// DontRequireReceiver stops Unity logging an error when no child has one.
		PowerParent.BroadcastMessage("ResetRemianingPower", SendMessageOptions.DontRequireReceiver);



	}
	void OnDisable()
	{
		WS.FromPlayAreaToUpgrade();
		
		// Stops any pending calls by these names that were scheduled on this component.
		CancelInvoke("PowerDropDownAnimation");
		CancelInvoke("ZombieDropDownAnimation");
	}

	void GunSwitching(string NextToGo)
	{
		// Only the exact string "PlayaArea" selects the play area; any other value moves the
		// weapon to the upgrade parent.
		if(NextToGo=="PlayaArea")
		{
			// The parent is set first, so the local position and scale that follow are measured in
			// the new parent's space.
			MainWeapon.transform.parent = PlayAreaParent.transform;
			
			MainWeapon.transform.localPosition = PlayAreaPosition;
			
			MainWeapon.transform.localScale = PlayAreaScale;
		}
		else
		{
			MainWeapon.transform.parent = UpgradeParent.transform;
			
			MainWeapon.transform.localPosition = UpgradePosition;
			
			MainWeapon.transform.localScale = UpgradeScale;
		}
	}

	void SetCurrentUpgrade()
	{
		
		

		if(WeaponUpgradeProperty.HealthUpgrade>0)
		{

			
			PC.DamageFactor = PlayerDamageFactor[WeaponUpgradeProperty.HealthUpgrade-1];
		}
		
		if(WeaponUpgradeProperty.DamageUpgrade>0)
		{

			ZombieHealthManager.DamageUpgrade = ZombieDamageFactor[WeaponUpgradeProperty.DamageUpgrade-1];
		}
		
		if(WeaponUpgradeProperty.AccuarcyUpgrade>0)
		{
			WC.AccuracyLevel = WeaponUpgradeProperty.AccuarcyUpgrade;
		}
		
		if(WeaponUpgradeProperty.FireRateUpgrade>0)
		{
			// The delay is reset to 0.5 before the per-level reduction, so repeated enables do not
			// compound it. At level 3 it becomes 0.5 - 0.05 * 3 = 0.35.
			BCV.Dealy = 0.5f;
			
			BCV.Dealy-=DelayOfEachShot*WeaponUpgradeProperty.FireRateUpgrade;
		}
		
		if(WeaponUpgradeProperty.NoOfPalletsUpgrade>0)
		{

			int PelletsLevel = WeaponUpgradeProperty.NoOfPalletsUpgrade;
			WC.No_Of_Pellets = PelletsLevel;
			// Activates the first PelletsLevel entries of NoOfPalletsArray; this code never
			// deactivates them.
			for(int i=0;i<PelletsLevel;i++)
			{
				NoOfPalletsArray[i].SetActive(true);
			}
			
		}
		
		if(WeaponUpgradeProperty.AmmoCapacityUpgrade>0)
		{
			// Capacity is 4 plus 2 per level, so level 3 gives 10, and the magazine counter is
			// refilled to that value.
			UIC.AmmoCapacity =4;
			
			UIC.AmmoCapacity+= WeaponUpgradeProperty.AmmoCapacityUpgrade*2;

			UIC.BulletCounter=UIC.AmmoCapacity;
			UIC.AmmoText.text = UIC.AmmoCapacity.ToString();
		}
		
		if(WeaponUpgradeProperty.ReloadSpeedUpgrade>0)
		{
			// Reload time is 3 minus 0.5 per level, so level 4 gives 1.0, and the weapon's
			// animation length is set to match.
			UIC.ReloadTimeUpgrade =3f;
			UIC.ReloadTimeUpgrade-= ReloadingDelay*WeaponUpgradeProperty.ReloadSpeedUpgrade; 
			
			WC.AnimationLenghtUpgrade = UIC.ReloadTimeUpgrade;
			
		}
		
		if(WeaponUpgradeProperty.BayonetUpgrade>0)
		{
			WC.BayonetUpgrade = WeaponUpgradeProperty.BayonetUpgrade;
		}
		
		
		if(WeaponUpgradeProperty.GrenadeUpgrade>0)
		{
			// Launcher slot 0 takes the grenade level and slot 1 the rocket level.
			Launcher[0].UpgradeLevel=WeaponUpgradeProperty.GrenadeUpgrade;
		}
		
		if(WeaponUpgradeProperty.RocketUpgrade>0)
		{
			Launcher[1].UpgradeLevel=WeaponUpgradeProperty.RocketUpgrade;
		}
		
		
		if(WeaponUpgradeProperty.IncendiaryUpgrade>0)
		{
			
			// Power slots 0 to 3 are incendiary, ice, poison and heal. Each slot's repeat interval
			// comes from Interval[Level - 1], so level 1 reads element 0.
			int Level = WeaponUpgradeProperty.IncendiaryUpgrade;
			
			PelControlll.PDP[0].UpgradeNo = Level;
			
			PelControlll.PowerName[0] = PelControlll.PDP[0].Name;
			
			PelControlll.UpgradeLevel[0] = Level;
			
			PelControlll.RepeatInterval[0] =  PelControlll.PDP[0].Interval[Level-1];
		}
		
		if(WeaponUpgradeProperty.IceUpgrade>0)
		{
			
			int Level = WeaponUpgradeProperty.IceUpgrade;
			
			PelControlll.PDP[1].UpgradeNo = Level;
			
			PelControlll.PowerName[1] = PelControlll.PDP[1].Name;
			
			PelControlll.UpgradeLevel[1] = Level;
			
			PelControlll.RepeatInterval[1] =  PelControlll.PDP[1].Interval[Level-1];
			
		}
		
		if(WeaponUpgradeProperty.PoisonthUpgrade>0)
		{
			
			int Level = WeaponUpgradeProperty.PoisonthUpgrade;
			
			PelControlll.PDP[2].UpgradeNo = Level;
			
			PelControlll.PowerName[2] = PelControlll.PDP[2].Name;
			
			PelControlll.UpgradeLevel[2] = Level;
			
			PelControlll.RepeatInterval[2] =  PelControlll.PDP[2].Interval[Level-1];
		}
		
		if(WeaponUpgradeProperty.HealUpgrade>0)
		{
			
			int Level = WeaponUpgradeProperty.HealUpgrade;
			
			PelControlll.PDP[3].UpgradeNo = Level;
			
			PelControlll.PowerName[3] = PelControlll.PDP[3].Name;
			
			PelControlll.UpgradeLevel[3] = Level;
			
			PelControlll.RepeatInterval[3] =  PelControlll.PDP[3].Interval[Level-1];
			
		}
		
		
		
		// A second pass that runs only after all four power slots have been filled with their
		// level data.
		if(WeaponUpgradeProperty.IncendiaryUpgrade>0)
		{
			PelControlll.ShowIncendiaryPellets();
			
			PelControlll.CurrentActivePellets[0]= false;
		}
		
		
		if(WeaponUpgradeProperty.IceUpgrade>0)
		{
			
			PelControlll.ShowIcePellets();
			
			PelControlll.CurrentActivePellets[1]= false;
			
		}
		
		if(WeaponUpgradeProperty.PoisonthUpgrade>0)
		{
			
			PelControlll.ShowPoisonPellets();
			
			PelControlll.CurrentActivePellets[2]= false;
		}
		
		if(WeaponUpgradeProperty.HealUpgrade>0)
		{
			
			PelControlll.ShowHealingPellets();
			
			PelControlll.CurrentActivePellets[3]= false;
			
		}
		
	}
}
