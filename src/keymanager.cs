/*
 * Rolls a player's ball with physics: each physics step reads this player's horizontal and
 * vertical axes from the shared input manager and applies them as torque, and each frame a jump
 * press adds upward force. Both are skipped while the game management reports no running game.
 * Collisions reset a jump counter that caps jumps between contacts.
 */
using UnityEngine;

public class keymanager : MonoBehaviour {
	
	
					public AudioClip soundOnCollision;
					public AudioClip soundOnSlide;
					public GameManagement gameManagementInst;
					public int playerId = -1;
					public int numberOfJumpsWithoutTouchingAnything;
					public int maxJumpsAllowed = 2;
				private InputManagerCustom inputManagerCustom;
				
				public void Start () {
					// Raises the rigidbody's cap on spin speed so torque can keep accelerating it.
					gameObject.rigidbody.maxAngularVelocity = 16;
				}
				public void OnEndGame () {
					enabled = false;
				}
				public void Update () {
					if (!gameManagementInst.isGameRunning) {
						return;
					}
					
					if (InputManagerCustom.GetInstance().GetKeyJump(playerId)){
						JumpBall();
					}
				}
				
				public void FixedUpdate () {
					if (!gameManagementInst.isGameRunning) {
						return;
					}
					
					float moveHorizontal = InputManagerCustom.GetInstance().GetAxisHorizontal(playerId);
					float moveVertical = InputManagerCustom.GetInstance().GetAxisVertical(playerId);
						
					AddTorqueToBall(new Vector2(moveHorizontal,moveVertical));
				}
				
				public void OnCollisionEnter () {
					numberOfJumpsWithoutTouchingAnything = 0;
				}
				
				public void AddTorqueToBall (Vector2 thrustVector) {
					float torqueValueX = thrustVector.x;
					float torqueValueZ = thrustVector.y;
					float ballSpeed = 8.5f;
					// Input x spins about z and input y about negative x, so pushing up rolls the
					// ball along -z, away from the camera.
					gameObject.rigidbody.AddTorque( new Vector3(-torqueValueZ,0,torqueValueX)*ballSpeed);
				}
				
				public void JumpBall () {
					// Counts before checking: with the limit at 2, jumps one and two push, and a
					// third waits for a collision.
					numberOfJumpsWithoutTouchingAnything++;
					if (numberOfJumpsWithoutTouchingAnything <= maxJumpsAllowed){
						gameObject.rigidbody.AddForce(Vector3.up*300);
					}
				}
			
}
