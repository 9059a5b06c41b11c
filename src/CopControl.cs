/*
 * Cop-car AI that chases the main character with a NavMeshAgent that never moves the transform.
 * UpdateGame re-targets the agent whenever the target moves. FixedUpdateGame turns the agent's
 * desired velocity into steering, reverses for 1 s after being stuck, then calls Move.
 * LateUpdateGame syncs the agent to the car and sets the brake. Touching MainCar registers with
 * MapControl and brakes for 0.25 s. Die stops the chase and pops the car upward.
 */
using UnityEngine;
using UnityEngine.AI;

public class CopControl : CarBaseControl
{
    private CarUserControl target = null;

    int layerCar = LayerMask.NameToLayer("car");
    Vector3 lastTarget = Vector3.zero;
    public Vector3 targetPos = Vector3.zero;
    Vector3 dir = Vector3.zero;
    float arriveDistance = 5f;
    float timeNoSetOtherTarget = 0;
    float timeStop = 0;
    float timeTouchMainChar = 0;

    bool isRandom = false;
    private enum Follow
    {
        Center = 0,
        Top,
        TopLeft,
        TopRight,
        Right,
        Left,
        Bot,
        BotLeft,
        BotRight
    }
    Follow curIndexTarget;
    float timeNoMove = 0f;
    float timeMoveBackWard = 0f;
    bool moveBackWard = false;

    public CopControl(CarUserControl carControl_)
    {
        this.control = carControl_;
        target = SingletonMono<MapControl>.Instance.mainChar;
    }

    public override void Init()
    {
        base.Init();
        Vector3 targetDir = (target.transform.position - control.transform.position).normalized;
        // Atan2(x, z) gives the yaw toward the target; a target straight along +x gives 90
        // degrees.
        Vector3 tempDir = new Vector3(0, Mathf.Atan2(targetDir.x, targetDir.z) * 180 / Mathf.PI, 0);
        control.transform.rotation = Quaternion.Euler(tempDir);
        UpdateGame();
    }

    public override void UpdateGame()
    {
        base.UpdateGame();
        if (isDie || target.IsDie())
            return;

        // While touching, re-targeting pauses. The 0.25 s timer also counts down in
        // FixedUpdateGame, so both loops shorten it.
        if (isTouchMainCar)
        {
            timeTouchMainChar -= Time.deltaTime;
            if (timeTouchMainChar < 0)
            {
                isTouchMainCar = false;
            }
        }
        else
        {
            targetPos = target.transform.position;
            // The destination is placed 1 unit above the target.
            targetPos.y = target.transform.position.y + 1.0f;
            // lastTarget updates only after a successful SetDestination, so an off-mesh agent
            // retries on the next frame.
            if (lastTarget != targetPos)
            {
                if (control.agent.isOnNavMesh)
                {
                    control.agent.SetDestination(targetPos);
                    control.agent.updatePosition = false;
                    control.agent.updateRotation = false;
                    lastTarget = targetPos;
                }
            }
        }
    }

	public override void FixedUpdateGame()
	{
		base.FixedUpdateGame();
		if (control.IsDie())
		{
            control.SetControl(0f, 0f);
		}
		else if (!isDie && !target.IsDie())
		{
			//Logic Control
			if (!moveBackWard)
			{
				// Staying below 2 units/s for more than 1 s of accumulated time triggers a
				// reverse.
				if (control.carController.m_Rigidbody.velocity.magnitude < 2.0f)
				{
					this.timeNoMove += Time.deltaTime;
					if (this.timeNoMove > 1.0f)
					{
						this.moveBackWard = true;
					}
				}
				else
				{
					this.timeNoMove = 0;
				}
			}
			else
			{
				// Each reverse lasts 1 s; the timer restarts for the next one.
				this.timeMoveBackWard += Time.deltaTime;
				if (this.timeMoveBackWard > 1.0f)
				{
					this.moveBackWard = false;
					this.timeMoveBackWard = 0;
				}
			}
			if (!moveBackWard)
			{
				//Go forward
				NavMeshAgent agent = control.agent;
				if (agent.hasPath && (agent.remainingDistance > agent.stoppingDistance))
				{
					// World-space direction becomes the inputs: desiredVelocity (3,0,4) gives h
					// 0.6 and v 0.8.
					control.SetControl(agent.desiredVelocity.normalized.x, agent.desiredVelocity.normalized.z);
				}
				else
				{
					// Inputs are zeroed when there is no path or the agent is within stopping
					// distance.
					control.SetControl(0f, 0f);
				}
			}
			else
			{
				//Go backward
				Vector3 move = -1 * control.transform.forward;
				control.SetControl(move.x, move.z);
			}
		}

        // Runs every fixed step, even for a dead cop, whose inputs were zeroed above.
        control.Move();

        if (isTouchMainCar)
        {
            timeTouchMainChar -= Time.fixedDeltaTime;
            if (timeTouchMainChar < 0)
            {
                isTouchMainCar = false;
            }
        }
	}

	public override void LateUpdateGame()
	{
        // The agent's internal position follows the physics-driven car, so paths are planned from
        // where the car really is.
        control.agent.nextPosition = control.transform.position;
        // FixedUpdateGame rewrites steering but never the brake, so the brake set here is what its
        // next Move uses.
        if (isTouchMainCar)
        {
            control.SetControl(0, 0);
            control.SetBrake(true);
        }
        else
        {
            control.SetControl(dir.x, dir.z);
            control.SetBrake(false);
        }
	}

    public override void OnDrawGizmos()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawLine(control.transform.position, control.transform.position + new Vector3(dir.x, 0.01f, dir.z) * 2);
        Gizmos.color = Color.cyan;
        Gizmos.DrawLine(control.transform.position, targetPos);
    }

    public override void OnCollisionEnter(Collision collision)
    {
        base.OnCollisionEnter(collision);

        // The main car is recognised by its root object's name.
        if (collision.transform.root.name == "MainCar")
        {
            this.SetTouchMainChar(true);
        }
    }

    /// <summary>
    /// Left empty, so touching ends only through the timer or death.
    /// </summary>
    public override void OnCollisionExit(Collision collision)
    {

    }

    public override void Die()
    {
        base.Die();

        LogicGame.Die_Cop_Car(control.transform.position);

        // Example: mass 400 becomes 200. The upward VelocityChange of 5 ignores mass, so the
        // halving only affects later impacts.
        control.carController.m_Rigidbody.mass = control.carController.m_Rigidbody.mass / 2.0f;
        control.carController.m_Rigidbody.AddForce(new Vector3(0, 1, 0) * 5.0f, ForceMode.VelocityChange);
        control.carController.particle_cop_light.Stop(true);
        SetTouchMainChar(false);
        control.agent.enabled = false;
    }

    float distanceWhenTouch = 0f;
    bool isTouchMainCar = false;
    void SetTouchMainChar(bool b)
    {
        if (b)
        {
            isTouchMainCar = true;
            this.distanceWhenTouch = Vector3.Distance(control.transform.position, SingletonMono<MapControl>.Instance.mainChar.transform.position);
            SingletonMono<MapControl>.Instance.RegisterTouchMainChar(this);
            // The path is cleared so the agent stops steering the car while it brakes.
            if (control.agent != null && control.agent.enabled)
                control.agent.ResetPath();
            this.timeTouchMainChar = 0.25f;
        }
        else
        {
            this.isTouchMainCar = false;
            SingletonMono<MapControl>.Instance.UnRegisterTouchMainChar(this);
        }
    }
}
