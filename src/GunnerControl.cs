/*
 * Drives a mounted gunner that picks the nearest living cop car in range and in line of sight,
 * aims at it and fires clip by clip. InitGun copies a GunInfo's stats, shows the matching weapon
 * model and moves the muzzle particle onto its barrel. Each UpdateGame tick then finds a target if
 * needed, advances any reload, and aims and counts down to the next shot. An empty clip starts a
 * reload of gun.rate seconds, but the timer only runs once getDown fires 0.2 s later. GetUp raises
 * or lowers the gunner with a tween, and the UI gun status is updated on each shot and during
 * reload.
 */
using System.Collections.Generic;
using UnityEngine;

public class GunnerControl : MonoObjectGame {

	public Animator animator;
	public Transform animTransform;
	public Transform anchorBarrel;
	public ParticleSystem particle_barrel;

	public TweenScale twGetUp;
	bool isGetUp;

	bool isInit;
	CarUserControl  target;


	int Shoot_b = Animator.StringToHash("Shoot_b");
	int WeaponType_int = Animator.StringToHash("WeaponType_int");

	Transform transform;
	int clipAmount=1;
	int clip_count=1;
	float clip_rate=1;
	float clip_rate_count=1;
	float rangeShot =15;
	float gun_reload_dur=0.5f;
	float gun_reload_count=0.5f;
	bool isReloading;
	bool isAllowReload;
	float offsetX = 15;

	GunInfo gun;
	float  gun_rate_count  =1;
	float  gun_power_original  =50;
	float  gun_power  =50;

	public WeaponModel[] listGun;
	/// <summary>
	/// Runs once; caches the transform and starts the gunner lowered by playing the tween in
	/// reverse.
	/// </summary>
	public override void Init(){
		if(!isInit){
			isInit =true;
			transform = GetComponent<Transform>();

			twGetUp.PlayReverse();
		}
	}
	public void InitGun(GunInfo gunInfo){
		gun = gunInfo;
		// The base power is kept separately so PlusDamage bonuses scale from it and do not
		// compound.
		gun_power = gun_power_original = gun.power;
		rangeShot = gun.range;


		gun_reload_dur = gun.rate;
		gun_reload_count = 0;
		gun_rate_count = gun.rate;

		// clip_count is rounds left in the clip; clip_rate_count is seconds until the next shot.
		clipAmount = clip_count = gunInfo.clip;
		clip_rate = clip_rate_count = gunInfo.clip_rate;


		// getGun returns null when no model in listGun has this gunType, so every gun type used
		// needs a model there.
		WeaponModel wp = getGun(gunInfo.type);
		wp.gameObject.SetActive(true);

		anchorBarrel = wp.barrel.transform;

		// The muzzle particle is fetched from prefabs only once, then re-parented and reset to the
		// barrel origin on each InitGun.
		if(particle_barrel == null){
			particle_barrel = PrefabGame.Get<ParticleSystem>("barrel_gun_fire");
		}
		particle_barrel.transform.SetParent(anchorBarrel, false);
		particle_barrel.transform.localPosition = Vector3.zero;
		particle_barrel.transform.localRotation = Quaternion.identity;

		animator.SetInteger(WeaponType_int,1);
		animator.SetTrigger(Shoot_b);
	}

	public override void UpdateGame(){

		// Searches every cop and keeps the closest living one strictly inside rangeShot with a
		// clear line of sight; targetMinDis starting at rangeShot caps the distance.
		if(target == null || target.IsDie())
		{
			target = null;
			GetUp(false);
			List<CarUserControl> listCop = SingletonMono<MapControl>.Instance.copManager.listCop;
			float targetMinDis = rangeShot ;
			foreach (var item in listCop)
			{
				if (!item.IsDie())
				{
					float d = Vector3.Distance(transform.position, item.transform.position);
					if (d < rangeShot && targetMinDis > d && CheckVisionOnTarget(item.transform))
					{
						target = item;
						targetMinDis = d;
					}
				}
			}
		}

		// The reload only counts down after getDown sets isAllowReload; the UI gets the elapsed
		// fraction, e.g. duration 0.5 with 0.2 left gives 0.6.
		if(isReloading && isAllowReload){
			gun_reload_count -= Time.deltaTime;
			if(gun_reload_count <=0){
				gun_reload_count =0;
				isReloading = false;
				isAllowReload =false;
			}
			UI_Manager.Refresh_GunStatus((gun_reload_dur-gun_reload_count)/gun_reload_dur,true);
		}

		if(target != null){
			if(target.IsDie())
			{
				GetUp(false);
				target = null;
			}
			else {

				float d = Vector3.Distance(transform.position, target.transform.position);
				if ( d< rangeShot && CheckVisionOnTarget(target.transform)) {

					// Stands up when not reloading, or in the last 0.2 s of a reload, so it is
					// raised by the time it can fire.
					if(!isReloading || gun_reload_count < 0.2f){
						GetUp(true);
					}

					RotateTo(target.transform.position);
					if(!isReloading){
						// Example: a clip of 3 at clip_rate 0.2 fires every 0.2 s. The third shot
						// empties it, refills the count to 3 and sets the timer to 0, so the first
						// shot after the reload is immediate.
						clip_rate_count -= Time.deltaTime;
						if ( clip_rate_count <=0 )
						{
							isReloading = false;
							clip_rate_count = clip_rate;
							clip_count --;
							Fire(target);
							if(clip_count <= 0){
								clip_count  = clipAmount;
								clip_rate_count = 0 ;
								gun_reload_count = gun_reload_dur;
								isReloading = true;
								isAllowReload = false;
								// Lowers the gunner after 0.2 s, and only then lets the reload
								// timer run.
								Invoke("getDown",0.2f);
							}
						}
					}
				}
				else {
					// Target is out of range or hidden: drop it and lower; a new search runs next
					// tick.
					GetUp(false);
					target = null;
				}
			}
		}
	}
	void getDown(){
		isAllowReload = true;
		GetUp(false);
	}

	/// <summary>
	/// Casts a ray from the gunner toward the target against building, road and collider layers,
	/// stopping 1 unit short; any hit counts as blocked.
	/// </summary>
	bool CheckVisionOnTarget(Transform target_){

		Vector3 dirRaycast = (target_.transform.position - transform.position).normalized;
		float dist = Vector3.Distance(target_.transform.position, transform.position);

		RaycastHit hit ;
		int layerMask = 0;
		layerMask |= GlobalVar.Layer_Building ;
		layerMask |= GlobalVar.Layer_Road ;
		layerMask |= GlobalVar.Layer_Collider ;
		if (Physics.Raycast(transform.position, dirRaycast,out hit, dist-1 , layerMask)  )
		{
			return false;
		}
		return true;
	}

	void RotateTo(Vector3 posTarget){

		Vector3 directionToTarget = posTarget - transform.position;
		directionToTarget.y =0;
		directionToTarget = directionToTarget.normalized;

		// Yaw comes from atan2(x, z) in degrees and is made relative to the root's yaw. The x tilt
		// is sin(yaw) times -offsetX, so at 90° relative yaw the default tilt is -15.
		Vector3 rt = new Vector3(0, Mathf.Atan2(directionToTarget.x, directionToTarget.z) * 180 / Mathf.PI, 0);
		rt.y -= transform.root.eulerAngles.y;
		rt.x= Mathf.Sin(Mathf.Deg2Rad * rt.y) * -offsetX;
		animTransform.localEulerAngles = rt ;

	}

	void Fire(CarUserControl target_){
		particle_barrel.Play(true);

		BulletControl bulletControl = SingletonMono<MapControl>.Instance.bulletManager.Create("bullet");

		// A shotgun spawns five bullets at the target; only the last carries gun_power, the other
		// four carry 0.
		if(gun.type == GUNTYPE.SHOTGUN){
			bulletControl.InitBullet(anchorBarrel ,target_ ,0 );

			bulletControl = SingletonMono<MapControl>.Instance.bulletManager.Create("bullet");
			bulletControl.InitBullet(anchorBarrel ,target_ ,0 );

			bulletControl = SingletonMono<MapControl>.Instance.bulletManager.Create("bullet");
			bulletControl.InitBullet(anchorBarrel ,target_ ,0 );

			bulletControl = SingletonMono<MapControl>.Instance.bulletManager.Create("bullet");
			bulletControl.InitBullet(anchorBarrel ,target_ ,0 );

			bulletControl = SingletonMono<MapControl>.Instance.bulletManager.Create("bullet");
			bulletControl.InitBullet(anchorBarrel ,target_ ,gun_power);
		}else{
			bulletControl.InitBullet(anchorBarrel ,target_ ,gun_power);
		}

		SoundManager.Play_Gun_shot(gun.type);

		// Rounds left as a fraction, e.g. 2 of 3 gives about 0.67.
		UI_Manager.Refresh_GunStatus( (float) clip_count / clipAmount);
	}

	public void GetUp(bool b){
		// The tween only plays when the state changes, so calling this every tick does not restart
		// it.
		if(isGetUp != b){
			isGetUp = b;
			if(isGetUp){
				twGetUp.PlayForward();
			}
			else {
				twGetUp.PlayReverse();
			}
		}
	}

	public void PlusDamage(float value){
		// Each call adds a share of the base power: base 50 and value 0.05 add 2.5, so bonuses
		// stack linearly.
		gun_power += gun_power_original * value;
	}



	void OnDrawGizmosSelected(){
		// Runs in the editor when the object is selected, filling listGun with all WeaponModel
		// children, inactive ones included.
		listGun = GetComponentsInChildren<WeaponModel>(true);
	}

	WeaponModel getGun(GUNTYPE type){
		foreach (var item in listGun)
		{
			if(item.gunType == type)
				return item;
		}
		return null;
	}
}
