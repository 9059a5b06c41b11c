/*
 * Handles a car's health, collision damage and death. The owning control calls UpdateGame,
 * FixedUpdateGame and the collision hooks. FixedUpdateGame records velocity in self_last_vel,
 * which OnCollisionEnter reads on both cars to compare speeds and size damage. GetDamage lowers
 * HpCur and, at zero or below, calls Die to spawn explosion and smoke. A dead car that is not the
 * main user's is removed through the cop manager once its smoke stops.
 */
using UnityEngine;

public class CarBaseControl
{
	public float HpCur = 1000;
	public float HpMax = 1000;

	public float HpMax_begin = 1000;
	public CarUserControl control;
	public PoolParticle particle_smoke;
	public bool isDie = false;
	public bool isMainCarNPC = false;

	private Transform otherCollision = null;
	private float timeCollision = 0f;

	private float timeDelayRemove = 2f;

	public Vector3 self_last_vel = Vector3.zero;
	int randomIndexDieParticle = 1;


	public virtual void Init (GizmobCell node)
	{
	}

	public virtual void Init ()
	{
	}

	public virtual void UpdateGame ()
	{
		// Removal waits for the smoke particle to stop playing, and the main user's car is never
		// removed here.
		if (isDie && !control.IsMainUser () && particle_smoke != null && particle_smoke.particle.isStopped) {
			SingletonMono<MapControl>.Instance.copManager.RemoveCop (control);
		}
	}

	public virtual void FixedUpdateGame(){
		// Unity runs this before the physics step, so collision handlers read the velocity from
		// before the impact.
		self_last_vel = control.rigidBody.velocity;

	}
	public virtual void LateUpdateGame ()
	{
	}

	public virtual void OnDrawGizmos ()
	{
	}

	public virtual void OnCollisionEnter (Collision collision)
	{
		float impulse_force = collision.impulse.magnitude;
		if (collision.impulse.magnitude > 499 && (MyUtils.CheckInScreen (control.transform.position, SingletonMono<MapControl>.Instance.mainChar.transform.position))) {
			// The same transform is ignored for 0.99 seconds of real time, while a different
			// transform always passes.
			if (otherCollision != collision.transform || Time.realtimeSinceStartup - timeCollision > 0.99f) {
				otherCollision = collision.transform;
				timeCollision = Time.realtimeSinceStartup;
				CarUserControl otherControl = collision.transform.root.GetComponent<CarUserControl> ();
				Vector3 otherVelocity = otherControl.AIControl.self_last_vel;
				float other_mass = collision.rigidbody.mass;
				// With other velocity (10,0,0), relative velocity (20,0,0) and mass 1000, damage
				// is 200 * 1000 * 0.0005 = 100.
				float damaged = Mathf.Abs (Vector3.Dot (otherVelocity, collision.relativeVelocity)) * other_mass * 0.0005f;
					
				// Only the faster car pushes both bodies and spawns the impact effect.
				if (self_last_vel.magnitude > otherVelocity.magnitude) {
					float vy = 0.5f;
					collision.rigidbody.AddForce (collision.relativeVelocity.normalized * impulse_force * -30 * vy + Vector3.up * impulse_force * 3 * vy, ForceMode.Force);
					control.rigidBody.AddForce (collision.relativeVelocity.normalized * impulse_force * 10 * vy +  Vector3.up * impulse_force * 1 * vy, ForceMode.Force);

					EffectManager.CreateWithBurst ("CarImpact_1", collision.contacts [0].point, SingletonMono<MapControl>.Instance.mainChar.transform.position, (int)(impulse_force * 0.001f));
				}

				if (!isDie && !otherControl.IsDie ()) {
					if (control.typeControl == TypeCarControl.PLAYER) {
						// The player's damage is raised to at least 75 and then capped at HpMax/3,
						// about 333 for HpMax 1000. The cap wins if HpMax/3 is below 75.
						damaged = Mathf.Max (75, damaged);
						damaged = Mathf.Min (HpMax / 3, damaged);
						if (collision.impulse.magnitude > 5000) {
							SoundManager.Play_CarCollision (2);
						} else if (collision.impulse.magnitude <= 5000) {
							SoundManager.Play_CarCollision (1);
						}
					}
					// Hits from NPC cars cause no damage to this car.
					if (otherControl.typeControl != TypeCarControl.NPC) {
						if (control.typeControl == TypeCarControl.PLAYER) {
							CamaraShakeControl.Instance.Shake (1);
						}
						GetDamage (damaged);
					}
				}
			}
		}

	}

	public virtual void OnCollisionExit (Collision collision)
	{
	}

	public virtual void Die ()
	{
		isDie = true;
		control.SetControl (0f, 0f);
		control.carController.DoDie ();
		//hieu ung no
		randomIndexDieParticle = Random.Range (1, 1);

		EffectManager.Create ("explosive_car_" + randomIndexDieParticle, control.transform.position, SingletonMono<MapControl>.Instance.mainChar.transform.position, null, null);
		SoundManager.Play_Car_Explosion ();
		//ngon
		if (control.carController.IsOnGround ()) {
			EffectManager.Create ("BurntGround", control.transform.position, SingletonMono<MapControl>.Instance.mainChar.transform.position, null, null);
		}

		// The smoke is parented to the car and kept in particle_smoke, which UpdateGame polls and
		// RemoveOutScene returns to the pool.
		particle_smoke = EffectManager.Create ("smoke_" + randomIndexDieParticle, control.transform.position, SingletonMono<MapControl>.Instance.mainChar.transform.position, null, control.transform);

		// rung
		if (MyUtils.CheckInScreen (control.transform.position, SingletonMono<MapControl>.Instance.mainChar.transform.position)) {
			CamaraShakeControl.Instance.Shake (1);
		}
		// remove
		timeDelayRemove = UnityEngine.Random.Range (0.3f, 0.5f);
	}

	public virtual void RemoveOutScene ()
	{
		if (particle_smoke != null) {
			EffectManager.PushIntoPool (particle_smoke);
		}
	}

	public virtual void GetDamage (float damage)
	{
		// Damage is ignored once dead or outside play state, so Die is reached only once through
		// this method.
		if (!isDie && GamePlay.IsStatePlay ()) {
			HpCur -= damage;
			if (control.IsMainUser ()) {
				UI_Manager.PlayRedPov ();
			}

			if (HpCur <= 0) {
				control.carController.SmokeParticle (false);
				if (HpCur <= 0) {
					
					Die ();
				}
			} else {
				// The argument is the remaining fraction, for example 400/1000 = 0.4.
				control.carController.UpdateStatusSmoke (HpCur / HpMax);
				control.carController.GetDamamge ();
			}
		}


	}

	public virtual float GetRatioHP(){
		// This can be negative after overkill, because HpCur is not clamped at zero.
		return  HpCur / HpMax;
	}


}
