/*
 * Player-driven car logic on top of CarBaseControl. Each game tick reads joystick axes into the
 * wrapped CarUserControl, and physics ticks move it. Collisions refresh the HP bar, and death
 * starts slow motion, pauses in-game sound and ends the game.
 */
using UnityEngine;
using Com.TheFallenGames.OSA.Core;
using Com.TheFallenGames.OSA.CustomParams;
using Com.TheFallenGames.OSA.DataHelpers;
using Com.TheFallenGames.OSA.CustomAdapters.ImprovedList;

public class MainCharacterControl : CarBaseControl {


	public MainCharacterControl(CarUserControl userControl_){
		control = userControl_;
	}


	public override void Init(GizmobCell node){
		base.Init(node);
	}



	public override void UpdateGame(){
			// Input stops once dead, but FixedUpdateGame still calls Move.
			if(isDie)
			{
				return;
			}
			control.SetControl(CnControls.CnInputManager.GetAxis("Horizontal"),CnControls.CnInputManager.GetAxis("Vertical"));
	}

	public override void FixedUpdateGame(){
		base.FixedUpdateGame();
		control.Move();
	}


	public override void OnCollisionEnter(Collision collision){
		// Runs after the base handler, so the HP ratio read reflects whatever it changed.
		base.OnCollisionEnter(collision);
		UI_Manager.SetHpRatio( control.GetCurrentRatioHp() );
	}



    public override void Die()
    {
        base.Die();
        MyUtils.SmoothSlowMotion(0.1f, 0.25f, 0.5f, 2);

		SoundManager.Pause_SFX_In_Game();
		SingletonMono<GamePlay>.Instance.EndGame();
    }
}
