/*
 * Drives one car, whether it is the player, an NPC or a cop. Init picks an AI strategy object by
 * type and pulls a pooled body prefab whose CarController handles physics. It then sets HP on the
 * AI object and driving stats on the body controller. Each frame UpdateGame runs turbo (player
 * only), then the AI, then the body controller. The AI feeds steering through SetControl and
 * SetBrake and calls Move to pass them on, as CopControl does. Collisions reach the AI only from
 * "car"-tagged objects, but always reach the body controller. SelfDestroy returns the body and the
 * car to their pools.
 */
using UnityEngine;
using UnityEngine.AI;

public class CarUserControl : MonoObjectGame
{
    [HideInInspector]
    public CarBaseControl AIControl;
    CarBaseControl AIControlBackup;

    CarAudio carAudio;
    public Transform transform;
    [HideInInspector]
    public Rigidbody rigidBody;
    [HideInInspector]
    public CarController carController;
    public TypeCarControl typeControl;
    public NavMeshAgent agent;
	public NavMeshObstacle navObstacle;
    public GameObject followDir;
    public Transform[] listFollow;
    [HideInInspector]
    public CarInfo carInfo;

    public UI_AHpBar hpBar;

    string pool_bodyName = string.Empty;

    public Vector3 GetPos() { return this.transform.position; }

    /// <summary>
    /// Weight tables for RandomIndexWithArrayRate. The table's length is how many Cop_N bodies can
    /// appear at that wanted level.
    /// </summary>
    int[] arr_random_cop_0 = { 100 };
    int[] arr_random_cop_1 = { 70, 30 };
    int[] arr_random_cop_2 = { 55, 30, 15 };
    int[] arr_random_cop_3 = { 50, 30, 20, 10 };
    int[] arr_random_cop_4 = { 50, 40, 30, 20, 10 };

    /// <summary>
    /// Only a switch to NPC is handled; any other value does nothing. The previous AI is kept so
    /// UseRuleFromBackup can restore it.
    /// </summary>
    public void ChangeRuleAndBackup(TypeCarControl to)
    {
        if (to == TypeCarControl.NPC)
        {
            typeControl = to;
            AIControlBackup = AIControl;
            AIControl = new NPCControl(this);
        }
    }

    /// <summary>
    /// Always restores the User type, whatever the type was before the switch.
    /// </summary>
    public void UseRuleFromBackup()
    {
        typeControl = TypeCarControl.User;
        AIControl = AIControlBackup;
    }

    public void Init(TypeCarControl typeControl_)
    {
        // Fills the public transform field that the rest of the class reads.
        this.transform = GetComponent<Transform>();
        rigidBody = GetComponent<Rigidbody>();

        typeControl = typeControl_;
        int index = 0;
		if (navObstacle != null)
		    navObstacle.enabled = false;
        if (hpBar != null)
            hpBar.Show(false);

        if (typeControl == TypeCarControl.User)
        {
            AIControl = new MainCharacterControl(this);
            carInfo = SingletonMono<ResourceManager>.Instance.GetCar(GameData.userData.curIDCar);
            // HpMax_begin is the base that PlusMaxHP scales from.
            AIControl.HpCur = AIControl.HpMax = AIControl.HpMax_begin = carInfo.hp;
            pool_bodyName = "CarBody_main_" + GameData.userData.curIDCar;
            // The follow object is created once and survives later Init calls. listFollow also
            // contains followDir's own Transform, because GetComponentsInChildren includes the
            // root.
            if (followDir == null)
            {
                followDir = UnityEngine.Object.Instantiate(Resources.Load("follow"), transform) as GameObject;
                followDir.transform.localPosition = Vector3.zero;
                followDir.transform.localRotation = Quaternion.identity;
                listFollow = followDir.GetComponentsInChildren<Transform>();
            }
            // Must run before carController is read below.
            Init_Body();

            carAudio = carController.GetComponent<CarAudio>();

            //Update speed weapon
            carController.m_Maxspeed = carInfo.maxspeed;
            carController.m_speed = carInfo.speed;
            carController.m_HorsePower = carInfo.horsePower;
            carController.m_rigidbodyMass = carInfo.mass;
            carController.m_handling = carInfo.handling;
            carController.InitGun(carInfo.gunInfo);
        }
        if (typeControl == TypeCarControl.NPC)
        {
            // The int overload excludes 10, so bodies CarBody_0 to CarBody_9 are possible.
            index = UnityEngine.Random.Range(0, 10);
            AIControl = new NPCControl(this);
            AIControl.HpCur = AIControl.HpMax = 100;
			pool_bodyName = "CarBody_" + index.ToString();
            if (navObstacle == null)
            {
                navObstacle = GetComponent<NavMeshObstacle>();
            }
			Init_Body();
        }
        else if (typeControl == TypeCarControl.Cop)
        {
            AIControl = new CopControl(this);
            // Example: multiplyFactor 6 gives 6/2.5 = 2.4, truncated to 2, so arr_random_cop_2 is
            // used and the body index is 0 to 2. Factors of 12.5 and up cap at table 4.
            int fac = (int)(LogicGame.multiplyFactor / 2.5f);
            fac = Mathf.Min(4, fac);
            int[] rate = null;
            switch (fac)
            {
                case 0: rate = this.arr_random_cop_0; break;
                case 1: rate = this.arr_random_cop_1; break;
                case 2: rate = this.arr_random_cop_2; break;
                case 3: rate = this.arr_random_cop_3; break;
                case 4: rate = this.arr_random_cop_4; break;
            }

            index = MyUtils.RandomIndexWithArrayRate(rate);
            pool_bodyName = "Cop_" + index.ToString();

            // The agent only plans the route; physics moves the transform, and CopControl writes
            // the car position back into the agent.
            agent = base.gameObject.GetComponentInChildren<NavMeshAgent>();
            agent.enabled = true;
            agent.updatePosition = false;
            agent.updateRotation = false;
			if (navObstacle == null)
			{
				navObstacle = GetComponent<NavMeshObstacle>();
			}
            Init_Body();

            // Example: factor 5 and index 1 give HP 240+50+50=340, speed 22, max speed 27,
            // horsepower 19, mass 400 and handling 1.3.
            AIControl.HpCur = AIControl.HpMax = (240 + 10 * LogicGame.multiplyFactor) + index * 50;
            carController.m_speed = 10.0f + LogicGame.multiplyFactor * 2.0f + index * 2.0f;
            carController.m_Maxspeed = 15.0f + LogicGame.multiplyFactor * 2.0f + index * 2.0f;
            carController.m_HorsePower = 10.0f + LogicGame.multiplyFactor * 1.5f + index * 1.5f;
            carController.m_rigidbodyMass = 350 + index * 50;
            carController.m_handling = 1.2f + LogicGame.multiplyFactor / 100f * 2;

            // The HP bar is created once, then reset to full and shown on every Init.
            if (this.hpBar == null)
            {
                this.hpBar = PrefabGame.Get<UI_AHpBar>("Canvas_hp", transform);
            }
            this.hpBar.Set(1.0f, true);
            hpBar.transform.localPosition = Vector3.zero;
            hpBar.transform.rotation = Quaternion.identity;
            this.hpBar.Show(true);
        }

        // Every branch must have set carController through Init_Body before this point.
        carController.Init(this, rigidBody, transform);
    }

    public void Init_Body()
    {
        // pool_bodyName must already be set, since it selects both the pool and the prefab.
        Transform body = PrefabGame.Get<Transform>(pool_bodyName, transform);
        body.gameObject.SetActive(true);
        body.localPosition = Vector3.zero;
        body.localRotation = Quaternion.identity;
        carController = body.GetComponent<CarController>();

        // Clears the dead flag so a reused car starts alive.
        AIControl.isDie = false;
    }

    public void InitNPC(GizmobCell node)
    {
        AIControl.Init(node);
    }

    public void InitCop()
    {
        AIControl.Init();
    }

    public override void UpdateGame()
    {
        this.UpdateTurbo();

        AIControl.UpdateGame();
        carController.UpdateGame();
    }

	public override void FixedUpdateGame()
	{
        AIControl.FixedUpdateGame();
	}

	public override void LateUpdateGame()
	{
        // Dead cars skip the AI's late update, while their UpdateGame and FixedUpdateGame calls
        // still run.
        if (IsDie())
            return;
        AIControl.LateUpdateGame();
        
	}

    public void SetControl(float hControl, float vControl)
    {
        h = hControl;
        v = vControl;
    }

    public void SetBrake(bool b){
        isBrake = b;
    }

    #region public func
    public void Move()
    {
        carController.Move(h, v, isBrake);
    }

    /// <summary>
    /// The AI is detached first, then the body returns under pool_bodyName and the car under its
    /// object name, so a later Get can hand both out again.
    /// </summary>
    public void SelfDestroy()
    {
        AIControl.RemoveOutScene();

        carController.PushBackPool();
        PrefabGame.PushBackPool(carController.gameObject, pool_bodyName);
        PrefabGame.PushBackPool(this.gameObject, this.transform.name);
    }

    private void OnDrawGizmos()
    {
    }

    private void OnCollisionEnter(Collision collision)
    {


        // Only car-tagged contacts reach the AI; the body controller sees every contact.
        if (collision.transform.tag == "car")
        {
            AIControl.OnCollisionEnter(collision);
        }

        carController.HandleOnCollisionEnter(collision);
    }

    private void OnCollisionExit(Collision collision)
    {
        if (collision.transform.tag == "car")
        {
            AIControl.OnCollisionExit(collision);
        }

        carController.HandleOnCollisionExit(collision);
    }

    public bool IsDie()
    {
        return AIControl.isDie;
    }

    public void DieBySinkingWater()
    {
        AIControl.isDie = true;
        carController.DoDie_Sink();
    }

    public bool IsMainUser()
    {
        return (typeControl == TypeCarControl.User);
    }
    public bool IsCop()
    {
        return (typeControl == TypeCarControl.Cop);
    }
    public bool IsNPC()
    {
        return (typeControl == TypeCarControl.NPC);
    }
    public bool IsSlowSpeed()
    {
        //Check velocity
        return (this.carController.m_Rigidbody.velocity.magnitude < 9.0f);
    }

    public float GetCurrentHp()
    {
        return this.AIControl.HpCur;
    }

    public void Plus25PercentHp()
    {
        // Adds a quarter of max HP, clamped to max.
        this.AIControl.HpCur += this.AIControl.HpMax / 4;
        this.AIControl.HpCur = Mathf.Min(this.AIControl.HpCur, this.AIControl.HpMax);
        // The smoke state follows the HP ratio after healing.
        this.carController.UpdateStatusSmoke(this.AIControl.HpCur / this.AIControl.HpMax);
    }

    /// <summary>
    /// Example: base 100, HpMax 100, value 0.2 gives HpMax 120 and HpCur +20, clamped to 120.
    /// </summary>
    public void PlusMaxHP(float value)
    {
        this.AIControl.HpMax += this.AIControl.HpMax_begin * value;
        this.AIControl.HpCur += this.AIControl.HpMax_begin * value;
        this.AIControl.HpCur = Mathf.Min(this.AIControl.HpCur, this.AIControl.HpMax);
    }

    /// <summary>
    /// Increments are taken from the base carInfo values, so repeated calls add linearly rather
    /// than compounding.
    /// </summary>
    public void PlusSpeed(float value)
    {
        carController.m_Maxspeed += carInfo.maxspeed * value;
        carController.m_speed += carInfo.speed * value;
        carController.m_HorsePower += carInfo.horsePower * value;
    }

    public void PlusGunDamage(float value)
    {
        this.carController.gunnerControl.PlusDamage(value);
    }

    /// <summary>
    /// Example: cooldown 10 and value 0.1 lower the recharge time from 10 s to 9 s.
    /// </summary>
    public void PlusNitroCooldown(float value)
    {
        // Lowers the recharge time, but not below 1 s.
        this.turbo_cooldown_time_cur -= this.turbo_cooldown_time * value;
        if(this.turbo_cooldown_time_cur < 1f)
        {
            this.turbo_cooldown_time_cur = 1f;
        }
    }

    public float GetCurrentRatioHp()
    {
        return this.AIControl.GetRatioHP();
    }

    /// <summary>
    /// The HP bar hides 1 s later, and only on the alive-to-dead transition, so later hits on a
    /// dead car schedule nothing new.
    /// </summary>
    public void GetDamage(float damage)
    {
        bool isdieBackup = IsDie();
        AIControl.GetDamage(damage);
        if (this.hpBar != null)
        {
            this.hpBar.Set(this.GetCurrentRatioHp(), false);
            if (!isdieBackup && IsDie())
                base.Invoke("TurnOfHPBar", 1.0f);
        }
    }

    void TurnOfHPBar()
    {
        this.hpBar.Show(false);
    }

    /// <summary>
    /// Swaps the player's body while keeping its current velocity. Stats and HP come from the car
    /// id stored in GameData, and the backup AI gets the same HP so a later restore starts full.
    /// </summary>
    public void ChangeBodyCar(int idCar)
    {
        Vector3 veloci = GetComponent<Rigidbody>().velocity;
        carController.PushBackPool();
        PrefabGame.PushBackPool(carController.gameObject, pool_bodyName);
        pool_bodyName = "CarBody_main_" + idCar;
        Transform body = PrefabGame.Get<Transform>(pool_bodyName, transform);
        body.gameObject.SetActive(true);
        body.localPosition = Vector3.zero;
        body.localRotation = Quaternion.identity;
        carController = body.GetComponent<CarController>();
        carController.Init(this, rigidBody, transform);
        carAudio = body.GetComponent<CarAudio>();
        carInfo = SingletonMono<ResourceManager>.Instance.GetCar(GameData.userData.curIDCar);
        if (AIControlBackup != null)
        {
            AIControlBackup.HpCur = AIControlBackup.HpMax = AIControlBackup.HpMax_begin = carInfo.hp;
        }
        AIControl.HpCur = AIControl.HpMax = AIControl.HpMax_begin = carInfo.hp;
        carController.m_Maxspeed = carInfo.maxspeed;
        carController.m_speed = carInfo.speed;
        carController.m_HorsePower = carInfo.horsePower;
        carController.m_rigidbodyMass = carInfo.mass;
        carController.m_handling = carInfo.handling;
        carController.InitGun(carInfo.gunInfo);
        GetComponent<Rigidbody>().velocity = veloci;
    }

    public void SetUserSpeed()
    {
        carController.m_Maxspeed = carInfo.maxspeed;
        carController.m_speed = carInfo.speed;
        carController.m_HorsePower = carInfo.horsePower;
        carController.m_rigidbodyMass = carInfo.mass;
        carController.m_handling = carInfo.handling;
        carController.SetUserSpeed();
    }

    /// <summary>
    /// CarAudio is fetched lazily, because only the User branch of Init sets it.
    /// </summary>
    public void SetAudio(bool b)
    {
        if (carAudio == null)
        {
            carAudio = carController.GetComponent<CarAudio>();
        }
        if (b)
        {
            carAudio.enabled = true;
            carAudio.Resume();
        }
        else
        {
            carAudio.StopSound();
        }
    }
    #endregion
    #region Turbo
    /// <summary>
    /// isTurboRequested is the input request; isTurboBurning is whether turbo is actually burning.
    /// </summary>
    bool isTurboRequested = false;
    bool isTurboBurning = false;
    float cur_TurboTime = 1;
    float cur_TurboTimeMax = 1;
    float cur_TurboTimeMin = 0.33f;
    float turbo_cooldown_time = 10.0f;
    float turbo_cooldown_time_cur = 10.0f;
    /// <summary>
    /// The gauge runs from 0 to 1. Burning starts only on request with more than 0.33 left, then
    /// continues until the request ends or the gauge empties.
    /// </summary>
    void UpdateTurbo()
    {
        if (!IsMainUser())
            return;
        if (isTurboRequested)
        {
            // The 0.33 minimum gates only the start; a car already burning keeps burning below it.
            if (cur_TurboTime > cur_TurboTimeMin)
            {
                if (!isTurboBurning)
                    SoundManager.Play_Turbo(true);
                isTurboBurning = true;
            }
        }
        else
        {
            if (isTurboBurning)
            {
                SoundManager.Play_Turbo(false);
                SoundManager.Play_Turbo_end();
            }
            isTurboBurning = false;
        }
        if (isTurboBurning)
        {
            // Runs from UpdateGame, so it drains by the frame's time: a full gauge burns in 1 s.
            cur_TurboTime -= Time.deltaTime;
            // After the gauge empties, a held request restarts the burn once regeneration passes
            // 0.33 again, about 3.3 s at a 10 s cooldown.
            if (cur_TurboTime < 0)
            {
                cur_TurboTime = 0;
                if (isTurboBurning)
                {
                    SoundManager.Play_Turbo(false);
                    SoundManager.Play_Turbo_end();
                }
                isTurboBurning = false;
            }
        }
        else
        {
            if (cur_TurboTime < cur_TurboTimeMax)
            {
                // Refilling from 0 to 1 takes turbo_cooldown_time_cur seconds, 10 by default.
                cur_TurboTime += Time.deltaTime / this.turbo_cooldown_time_cur;
            }
            if (cur_TurboTime > cur_TurboTimeMax)
                cur_TurboTime = cur_TurboTimeMax;
        }
        if (this.carController != null)
        {
            this.carController.SetNitro(isTurboBurning);
        }
        UI_Manager.SetTurboCircle(cur_TurboTime / cur_TurboTimeMax);
    }
    #endregion
    #region logic control
    float h = 0f;
    float v = 0f;
    bool isBrake = false;
    /// <summary>
    /// Requests made before a body exists are dropped.
    /// </summary>
    public void SetTurbo(bool b)
    {
        if (this.carController != null)
        {
            isTurboRequested = b;
        }
    }
    #endregion
}
