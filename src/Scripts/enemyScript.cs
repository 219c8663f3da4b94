/*
 * Drives a 2D melee enemy that chases the player along x, blocks incoming projectiles and runs
 * scripted attack patterns. Each frame, Update copies the Animator's current base-layer state into
 * the is* flags. It then uses the signed x gap to the player to walk, get pushed back, start a
 * random pattern from availableAttacks and step through that pattern. A pattern is a small state
 * machine: curAttackPattern picks the sequence, patternStep picks the current Pattern* helper, and
 * attackStep tracks progress inside that helper. Each helper either advances patternStep or calls
 * EndAttackPattern, which arms attackTimer. TurnLeft and TurnRight start turns, and FixedUpdate
 * animates them over turnLength.
 */
using System;

using UnityEngine;

[System.Serializable]
public class enemyScript : MonoBehaviour
{
	public GameObject player;
	/// <summary>
	/// Signed x gap, enemy minus player: positive means the player is to the left, negative to the
	/// right. Update recomputes it, and every Pattern* helper reads it.
	/// </summary>
	public float playerDistance ;
	public float sightDistance ;
	public float stopDistance ;
	/// <summary>
	/// Signed walk value sent to the Animator as speed, kept within -1..1; negative walks left,
	/// positive walks right.
	/// </summary>
	public float curSpeed ;
	public bool facingRight = false;
	public Animator enemyAnimator;
	public float turnLength ;
	/// <summary>
	/// Counts down while a turn runs and is exactly 0 otherwise; PatternFacePlayer watches it
	/// become non-zero and then return to 0.
	/// </summary>
	public float turnTimer = 0f;
	/// <summary>
	/// Final y rotation snapped to when a turn ends, so the summed per-step rotation in FixedUpdate
	/// cannot leave the enemy a few degrees off.
	/// </summary>
	public float newTurnAngle = -90f;
	public bool isWalking ;
	public bool slowDown ;
	public float slowRate ;
	public float pushbackBlock ;
	public float pushback ;
	public float wasHitForceBlocked ;
	public float wasHitForce ;
	public float attackDistance ;
	public float attackCooldown ;
	/// <summary>
	/// Cooldown before a new pattern may start; Update only calls AttackPlayer when this is exactly
	/// 0.
	/// </summary>
	public float attackTimer ;
	public float hitPoints ;
	public int hitPointsMax ;
	public bool playerIsDead = false;
	public bool inAttackPattern = false;
	/// <summary>
	/// 0 means no pattern is running; 1 to 6 select a sequence in AttackPattern.
	/// </summary>
	public int curAttackPattern ;
	public int patternStep  = 0;
	public float patternTimer  = 0;
	/// <summary>
	/// Sub-state inside one step: 0 not started, 1 triggered and waiting for the animation to
	/// begin, 2 waiting for it to end; every helper resets it to 0 before advancing.
	/// </summary>
	public int attackStep  = 0;
	/// <summary>
	/// Retreat target for PatternRunFromPlayer; Vector3.zero means not yet chosen, and
	/// EndAttackPattern resets it to that.
	/// </summary>
	public Vector3 desiredSpot;
	//animation states
	public bool isDead ;
	public bool isAttacking ;
	public bool isJumping ;
	public bool isCasting ;
	public bool isBlocking ;
	public bool isBeingHit ;
	public bool isIdle ;
	public bool isDying ;
	public bool isRunning ;
	public bool isTurning ;
	public bool isCrouching ;
	public bool isJumpingBack ;
	public bool isJumpingOver ;
	public float sawBlockDistance ;
	public float forwardVision ;
	/// <summary>
	/// Projectile reported through SeeParticle; while it exists and is within sawBlockDistance, the
	/// enemy holds a block.
	/// </summary>
	public GameObject sawProjectile;
	public float projectileDistance ;
	/// <summary>
	/// True while blocking because of a projectile; it pauses pattern steps and is cleared once the
	/// projectile object is gone.
	/// </summary>
	public bool forceBlock = false;
	public GameObject boxCollider;
	/// <summary>
	/// Pattern ids that AttackPlayer draws from; it must hold at least one entry, because the
	/// random index is read from it directly.
	/// </summary>
	public int[] availableAttacks;
	
	/// <summary>
	/// Sets defaults; values saved on the component in a scene or prefab are applied afterwards by
	/// Unity serialization and replace these.
	/// </summary>
	public enemyScript()
	{
		this.sightDistance = 25f;
		this.stopDistance = 1f;
		this.turnLength = 0.25f;
		this.newTurnAngle = -90f;
		this.slowRate = 3f;
		this.pushbackBlock = 1f;
		this.pushback = 3f;
		this.wasHitForceBlocked = 2f;
		this.wasHitForce = 4f;
		this.attackDistance = 1f;
		this.attackCooldown = 2.5f;
		this.attackTimer = 0;
		this.hitPoints = 50f;
		this.hitPointsMax = 50;
		this.playerIsDead = false;
		this.inAttackPattern = false;
		this.curAttackPattern = 0;
		this.patternStep = 0;
		this.patternTimer = 0f;
		this.attackStep = 0;
		this.desiredSpot = Vector3.zero;
		this.isDead = false;
		this.isAttacking = false;
		this.isJumping = false;
		this.isCasting = false;
		this.isBlocking = false;
		this.isBeingHit = false;
		this.isIdle = false;
		this.isDying = false;
		this.isRunning = false;
		this.isTurning = false;
		this.isCrouching = false;
		this.isJumpingBack = false;
		this.isJumpingOver = false;
		this.sawBlockDistance = 10f;
		this.forwardVision = 20f;
		this.projectileDistance = 0f;
		this.forceBlock = false;
	}
			
	public virtual void Start()
	{
		// Keeps attackDistance at least stopDistance; otherwise the enemy would stop walking
		// before it was close enough to start a pattern.
		if (attackDistance < stopDistance)
		{
			attackDistance = stopDistance;
		}

		// Finds the player by object name; Update reads it every frame, so an object named Player
		// must exist.
		player = GameObject.Find("Player");
	}
	
	public virtual void Update()
	{
		// While the player is dead, the chase, block and pattern logic below is skipped.
		playerIsDead = ((PlayerMovement)player.GetComponent(typeof(PlayerMovement))).isDead;
		AnimatorStateInfo stateInfo = enemyAnimator.GetCurrentAnimatorStateInfo(0);
		// Blocking is read back from the Animator state rather than set directly; if the player is
		// dead, the block parameter is dropped so the enemy leaves its block pose.
		if (stateInfo.IsName("Base Layer.Block") || stateInfo.IsName("Base Layer.Crouch Block"))
		{
			if (playerIsDead)
			{
				enemyAnimator.SetBool("isBlocking", false);
				isBlocking = false;
			}
			else
			{
				isBlocking = true;
			}
		}
		else
		{
			isBlocking = false;
		}
		// Each flag is true only while the base layer is in one of the named states; the pattern
		// helpers watch these flags rise and fall to know when a triggered animation started and
		// finished.
		isAttacking = stateInfo.IsName("Base Layer.Attack 1") || stateInfo.IsName("Base Layer.Jump Attack 1") || stateInfo.IsName("Base Layer.Running Attack 1") || stateInfo.IsName("Base Layer.Crouch Attack");
		isJumping = stateInfo.IsName("Base Layer.Running Jump 1") || stateInfo.IsName("Base Layer.Jump 1") || stateInfo.IsName("Base Layer.Jump Attack 1");
		isCasting = stateInfo.IsName("Base Layer.Cast 1") || stateInfo.IsName("Base Layer.Cast 2") || stateInfo.IsName("Base Layer.Power Up");
		// Block-hit reactions also count as blocking, so GotHit still halves damage while that
		// reaction plays.
		isBlocking = isBlocking || stateInfo.IsName("Base Layer.Block Hit Crouch") || stateInfo.IsName("Base Layer.Block Hit");
		isBeingHit = stateInfo.IsName("Base Layer.Get Hit") || stateInfo.IsName("Base Layer.Crouch Get Hit");
		isIdle = stateInfo.IsName("Base Layer.Idle") || stateInfo.IsName("Base Layer.Crouch Idle");
		isDying = stateInfo.IsName("Base Layer.Die");
		isJumpingBack = stateInfo.IsName("Base Layer.Jump Backward");
		isJumpingOver = stateInfo.IsName("Base Layer.Running Jump Over");
		isRunning = stateInfo.IsName("Base Layer.Run Left") || stateInfo.IsName("Base Layer.Run Right");
		isCrouching = enemyAnimator.GetBool("crouching");
		if (!(isDead) && (!(playerIsDead)))
		{
			// A seen projectile within sawBlockDistance forces a block; once the projectile is
			// destroyed, Unity's null comparison becomes true and the block is released.
			if (sawProjectile != null)
			{
				projectileDistance = Vector3.Distance(this.transform.position, sawProjectile.transform.position);
				if (projectileDistance <= sawBlockDistance)
				{
					enemyAnimator.SetBool("isBlocking", true);
					forceBlock = true;
				}
			}
			if ((sawProjectile == null) && (forceBlock))
			{
				forceBlock = false;
				enemyAnimator.SetBool("isBlocking", false);
			}
			// Example: enemy at x=5 and player at x=2 gives 3, which is at least stopDistance 1,
			// so the enemy walks left toward the player.
			playerDistance = this.transform.position.x - player.transform.position.x;
			// Outside a pattern the enemy simply closes in; inside one, the Pattern* helpers drive
			// movement instead.
			if ((Mathf.Abs(playerDistance) < this.sightDistance) && (!(this.inAttackPattern)))
			{
				if (playerDistance >= this.stopDistance)
				{
					this.WalkLeft();
				}
				if (playerDistance <= -this.stopDistance)
				{
					this.WalkRight();
				}
			}
			// While blocking with an arrow key held and d not held, a player within 4 units pushes
			// the enemy along -forward at pushbackBlock units per second.
			if (isBlocking)
			{
				if ((Input.GetKey("right")) || (Input.GetKey("left")))
				{
					if (!(Input.GetKey("d")))
					{
						if (Mathf.Abs(playerDistance) < 4f)
						{
							this.transform.position = (this.transform.position + ((-this.transform.forward) * (pushbackBlock * Time.deltaTime)));
						}
					}
				}
			}
			// Unblocked pushes use the larger pushback and apply only when -4 < playerDistance <=
			// stopDistance.
			if (!(isBlocking))
			{
				if ((Input.GetKey("right")) || (Input.GetKey("left")))
				{
					if (playerDistance <= stopDistance)
					{
						if (!(Input.GetKey("d")))
						{
							if (Mathf.Abs(playerDistance) < 4f)
							{
								this.transform.position = (this.transform.position + ((-this.transform.forward) * (pushback * Time.deltaTime)));
							}
						}
					}
				}
			}
			// The body is kinematic while blocking, so physics forces do not move it; GotHit
			// clears this flag before adding knockback.
			if ((isBlocking) && (!(this.rigidbody2D.isKinematic)))
			{
				this.rigidbody2D.isKinematic = true;
			}
			if ((!(isBlocking)) && (this.rigidbody2D.isKinematic))
			{
				this.rigidbody2D.isKinematic = false;
			}
			// Within stopDistance on either side, a walking enemy starts decelerating instead of
			// stopping at once.
			if ((isWalking) && (playerDistance <= this.stopDistance) && (playerDistance >= -this.stopDistance))
			{
				this.slowDown = true;
			}
			if (slowDown)
			{
				this.SlowDown();
			}
			// A new pattern starts only when the player is within attackDistance, the cooldown is
			// exactly 0 and no pattern is running.
			if ((Mathf.Abs(playerDistance) < this.attackDistance) && (attackTimer == 0) && (!(this.inAttackPattern)))
			{
				this.AttackPlayer();
			}
			// Pattern steps pause during a projectile block and resume at the same patternStep and
			// attackStep once the block is released.
			if (this.curAttackPattern != 0)
			{
				if (!(forceBlock))
				{
					this.AttackPattern(this.curAttackPattern);
				}
			}
			this.ManageTimers();
		}
		// Pressing t deals 5 damage and y kills the enemy outright, whether or not the player is
		// dead.
		if ((Input.GetKeyDown("t")) && (!(isDead)))
		{
			this.GotHit(5);
		}
		if ((Input.GetKeyDown("y")) && (!(isDead)))
		{
			this.DidDie();
		}
	}
	
	/// <summary>
	/// Runs one frame of the step that patternStep selects in the given pattern. Each helper moves
	/// patternStep to the next step it is given when done, and a next step of 0 ends the pattern.
	/// Each pattern also sets attackCooldown, which EndAttackPattern copies into attackTimer.
	/// Example: pattern 1 runs in to 6 units, attacks, retreats 20 to 30 units, faces the player,
	/// then waits 1 second before another pattern may start.
	/// </summary>
	public virtual void AttackPattern(int attackPattern)
	{
		if (attackPattern == 1)
		{
			attackCooldown = 1f;
			if (patternStep == 0)
			{
				PatternRunToPlayer(1, 6f);
			}
			else
			{
				if (patternStep == 1)
				{
					PatternAttackPlayer(2, "attack1", 6f);
				}
				else
				{
					if (patternStep == 2)
					{
						PatternRunFromPlayer(3, 20f, 30f);
					}
					else
					{
						if (patternStep == 3)
						{
							PatternFacePlayer(0);
						}
					}
				}
			}
		}
		if (attackPattern == 2)
		{
			attackCooldown = 0.1f;
			if (patternStep == 0)
			{
				PatternRunToPlayer(1, 6f);
			}
			else
			{
				if (patternStep == 1)
				{
					PatternDefend(2, 0.5f, 2.5f, true);
				}
				else
				{
					if (patternStep == 2)
					{
						PatternAttackPlayer(3, "attack1", 6f);
					}
					else
					{
						if (patternStep == 3)
						{
							PatternRunFromPlayer(4, 10f, 30f);
						}
						else
						{
							if (patternStep == 4)
							{
								PatternFacePlayer(0);
							}
						}
					}
				}
			}
		}
		if (attackPattern == 3)
		{
			attackCooldown = 0.1f;
			if (patternStep == 0)
			{
				PatternRunToPlayer(1, 6f);
			}
			else
			{
				if (patternStep == 1)
				{
					PatternAttackPlayer(2, "attack1", 6f);
				}
				else
				{
					if (patternStep == 2)
					{
						PatternDefend(3, 0.2f, 3.5f, false);
					}
					else
					{
						if (patternStep == 3)
						{
							PatternFacePlayer(0);
						}
					}
				}
			}
		}
		if (attackPattern == 4)
		{
			attackCooldown = 2f;
			if (patternStep == 0)
			{
				PatternRunToPlayer(1, 6f);
			}
			else
			{
				if (patternStep == 1)
				{
					PatternAttackPlayer(2, "attack1", 6f);
				}
				else
				{
					if (patternStep == 2)
					{
						PatternAttackPlayer(3, "attack1", 6f);
					}
					else
					{
						if (patternStep == 3)
						{
							PatternAttackPlayer(4, "attack1", 6f);
						}
						else
						{
							if (patternStep == 4)
							{
								PatternAttackPlayer(5, "attack1", 6f);
							}
							else
							{
								if (patternStep == 5)
								{
									PatternFacePlayer(0);
								}
							}
						}
					}
				}
			}
		}
		if (attackPattern == 5)
		{
			attackCooldown = 0.5f;
			if (patternStep == 0)
			{
				PatternRunToPlayer(1, 6f);
			}
			else
			{
				if (patternStep == 1)
				{
					PatternAttackPlayer(2, "attack1", 6f);
				}
				else
				{
					if (patternStep == 2)
					{
						PatternJumpBack(3);
					}
					else
					{
						if (patternStep == 3)
						{
							// Pattern 5 ends from its defend step; PatternDefend already turns
							// toward the player every frame.
							PatternDefend(0, 1f, 2f, true);
						}
					}
				}
			}
		}
		if (attackPattern == 6)
		{
			attackCooldown = 0.5f;
			if (patternStep == 0)
			{
				PatternRunAndJumpOverPlayer(1, 14f);
			}
			else
			{
				if (patternStep == 1)
				{
					PatternFacePlayer(2);
				}
			}
			// This chain is separate from the one above, so on the frame PatternFacePlayer sets
			// step 2, PatternRunToPlayer also runs once.
			if (patternStep == 2)
			{
				PatternRunToPlayer(3, 6f);
			}
			else
			{
				if (patternStep == 3)
				{
					PatternAttackPlayer(4, "attack1", 6f);
				}
				else
				{
					if (patternStep == 4)
					{
						PatternAttackPlayer(5, "attack1", 6f);
					}
					else
					{
						if (patternStep == 5)
						{
							PatternRunFromPlayer(6, 15f, 20f);
						}
						else
						{
							if (patternStep == 6)
							{
								PatternFacePlayer(0);
							}
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Walks toward the player until the x gap is inside jumpPoint, then moves the object to the
	/// Enemy Jumping layer and triggers jumpOver. It restores the Enemies layer once the Animator
	/// has entered and left Running Jump Over. Example: with jumpPoint 14 and the player 20 units
	/// to the left, it walks left until the gap drops below 14.
	/// </summary>
	public virtual void PatternRunAndJumpOverPlayer(int nextStep, float jumpPoint)
	{
		if (attackStep == 0)
		{
			if (playerDistance >= jumpPoint)
			{
				WalkLeft();
			}
			if (playerDistance <= -jumpPoint)
			{
				WalkRight();
			}
			if (((playerDistance < jumpPoint) && (playerDistance > -jumpPoint)))
			{
				attackStep = 1;
				this.gameObject.layer = LayerMask.NameToLayer("Enemy Jumping");
				enemyAnimator.SetTrigger("jumpOver");
				enemyAnimator.SetFloat("speed", 0f);
			}
		}
		// Update refreshes isJumpingOver before patterns run, so steps 1 and 2 see this frame's
		// Animator state.
		if (attackStep == 1)
		{
			if (isJumpingOver)
			{
				attackStep = 2;
			}
		}
		if (attackStep == 2)
		{
			if (!(isJumpingOver))
			{
				this.gameObject.layer = LayerMask.NameToLayer("Enemies");
				attackStep = 0;
				if (nextStep != 0)
				{
					patternStep = nextStep;
				}
				else
				{
					EndAttackPattern();
				}
			}
		}
	}
	
	/// <summary>
	/// Turns toward the player every frame (999 selects PatternFacePlayer's non-stepping mode),
	/// triggers jumpBack once, then waits for the Jump Backward state to start and finish.
	/// </summary>
	public virtual void PatternJumpBack(int nextStep)
	{
		PatternFacePlayer(999);
		if (attackStep == 0)
		{
			attackStep = 1;
			enemyAnimator.SetTrigger("jumpBack");
		}
		if (attackStep == 1)
		{
			if (isJumpingBack)
			{
				attackStep = 2;
			}
		}
		if (attackStep == 2)
		{
			if (!(isJumpingBack))
			{
				attackStep = 0;
				if (nextStep != 0)
				{
					patternStep = nextStep;
				}
				else
				{
					EndAttackPattern();
				}
			}
		}
	}
	
	/// <summary>
	/// Holds a block, crouched if asked, for a random time between delayMin and delayMax seconds. A
	/// patternTimer of 0 means unset: the first frame draws the delay, and later frames count it
	/// down, clamped at 0 so the exact zero check ends the step. Example: a draw of 0.5 at 60
	/// frames per second lasts about 30 frames; then both Animator flags are cleared and the
	/// pattern moves on.
	/// </summary>
	public virtual void PatternDefend(int nextStep, float delayMin, float delayMax, bool crouch)
	{
		PatternFacePlayer(999);
		if (patternTimer == 0)
		{
			patternTimer = UnityEngine.Random.Range(delayMin, delayMax);
		}
		else
		{
			patternTimer = Mathf.Clamp(patternTimer - Time.deltaTime, 0, delayMax);
		}
		enemyAnimator.SetBool("isBlocking", true);
		if (crouch)
		{
			enemyAnimator.SetBool("crouching", true);
		}
		if (patternTimer == 0)
		{
			enemyAnimator.SetBool("isBlocking", false);
			enemyAnimator.SetBool("crouching", false);
			if (nextStep != 0)
			{
				patternStep = nextStep;
			}
			else
			{
				EndAttackPattern();
			}
		}
	}
	
	/// <summary>
	/// With nextStep 999 it only starts a turn toward the player when one is needed and never
	/// changes steps, so other helpers can call it. Otherwise it is a step of its own: it starts a
	/// turn if needed, waits for that turn to finish, then advances. If no turn is needed, skip
	/// advances it in the same frame. Gaps under 0.1 either way count as already facing the player.
	/// </summary>
	public virtual void PatternFacePlayer(int nextStep)
	{
		bool skip=false;
		if (nextStep == 999)
		{
			if (playerDistance >= 0.1f)
			{
				if (facingRight)
				{
					TurnLeft();
				}
			}
			else
			{
				if (playerDistance <= -0.1f)
				{
					if (!(facingRight))
					{
						TurnRight();
					}
				}
			}
		}
		else
		{
			if (attackStep == 0)
			{
				attackStep = 1;
				if ((playerDistance >= 0.1f) && (facingRight))
				{
					TurnLeft();
				}
				else
				{
					if ((playerDistance <= -0.1f) && (!(facingRight)))
					{
						TurnRight();
					}
					else
					{
						skip=true;
					}
				}
			}
			if (attackStep == 1)
			{
				if (turnTimer != 0)
				{
					// TurnLeft and TurnRight set turnTimer in the same frame, so this normally
					// passes at once; the step then waits for FixedUpdate to zero the timer.
					attackStep = 2;
				}
			}
			if (((attackStep == 2) && (turnTimer == 0)) || skip)
			{
				attackStep = 0;
				if (nextStep != 0)
				{
					patternStep = nextStep;
				}
				else
				{
					EndAttackPattern();
				}
			}
		}
	}
	
	/// <summary>
	/// Picks a retreat point once, distanceMin to distanceMax units along -forward, then walks
	/// toward it until within 2 units on x. A Player-layer linecast to that point ends the step
	/// early when the player is in the way. Example: enemy at x=0 and spot at x=25 give
	/// distanceSpot -25, so it walks right until x passes 23.
	/// </summary>
	public virtual void PatternRunFromPlayer(int nextStep, float distanceMin, float distanceMax)
	{
		if (desiredSpot == Vector3.zero)
		{
			var distance = UnityEngine.Random.Range(distanceMin, distanceMax);
			desiredSpot = (this.transform.position + ((-this.transform.forward) * distance));
		}
		var distanceSpot = this.transform.position.x - desiredSpot.x;
		if (distanceSpot >= 2)
		{
			WalkLeft();
		}
		if (distanceSpot <= -2)
		{
			WalkRight();
		}
		var hit = Physics2D.Linecast(this.transform.position, desiredSpot, (1 << (LayerMask.NameToLayer("Player"))));
		if (((distanceSpot < 2) && (distanceSpot > -2)) || hit)
		{
			slowDown = true;
			if (nextStep != 0)
			{
				patternStep = nextStep;
			}
			else
			{
				EndAttackPattern();
			}
		}
		if (hit)
		{
			print("Player in the way!");
		}
	}
	
	/// <summary>
	/// Triggers attackName once when the player is within the stopDistance parameter, which hides
	/// the field, then waits for the Animator to enter and leave an attack state. If the player is
	/// farther away when the step starts, it advances without attacking. Example: with 6, a gap of
	/// 4 attacks and a gap of 7 moves on; at exactly 6 the step keeps waiting.
	/// </summary>
	public virtual void PatternAttackPlayer(int nextStep, string attackName, float stopDistance)
	{
		if (((playerDistance < stopDistance) && (playerDistance > -stopDistance)))
		{
			slowDown = true;
		}
		if ((((Mathf.Abs(playerDistance) < Mathf.Abs(stopDistance)) && (attackStep == 0))))
		{
			enemyAnimator.SetTrigger(attackName);
			attackStep = 1;
		}
		if ((((Mathf.Abs(playerDistance) > Mathf.Abs(stopDistance)) && (attackStep == 0))))
		{
			if (nextStep != 0)
			{
				patternStep = nextStep;
			}
			else
			{
				EndAttackPattern();
			}
		}
		if (attackStep == 1)
		{
			if (isAttacking)
			{
				attackStep = 2;
			}
		}
		if (attackStep == 2)
		{
			if (!(isAttacking))
			{
				attackStep = 0;
				if (nextStep != 0)
				{
					patternStep = nextStep;
				}
				else
				{
					EndAttackPattern();
				}
			}
		}
	}
	
	/// <summary>
	/// Walks toward the player until the x gap is strictly under the stopDistance parameter, then
	/// starts decelerating and advances. Example: with 6, a gap of 10 walks left and a gap of 5.9
	/// advances.
	/// </summary>
	public virtual void PatternRunToPlayer(int nextStep, float stopDistance)
	{
		if (playerDistance >= stopDistance)
		{
			WalkLeft();
		}
		if (playerDistance <= -stopDistance)
		{
			WalkRight();
		}
		if ((((playerDistance < stopDistance) && (playerDistance > -stopDistance))))
		{
			slowDown = true;
			if (nextStep != 0)
			{
				patternStep = nextStep;
			}
			else
			{
				EndAttackPattern();
			}
		}
	}
	
	/// <summary>
	/// Returns to chase mode and arms the cooldown from the attackCooldown that the finished
	/// pattern set.
	/// </summary>
	public virtual void EndAttackPattern()
	{
		patternStep = 0;
		curAttackPattern = 0;
		this.inAttackPattern = false;
		this.attackTimer = this.attackCooldown;
		desiredSpot = Vector3.zero;
	}
	
	/// <summary>
	/// Clamping lands the timer on exactly 0 rather than below it, which the equality check in
	/// Update needs. Example: 0.01 left with a 0.016 frame gives -0.006, clamped to 0.
	/// </summary>
	public virtual void ManageTimers()
	{
		if (this.attackTimer != 0)
		{
			this.attackTimer = Mathf.Clamp(this.attackTimer - Time.deltaTime, 0, this.attackCooldown);
		}
	}
	
	/// <summary>
	/// Casts a 6-unit line along forward.x, 4 units above the enemy, and calls GotHit(1) on every
	/// Player-layer collider it crosses; each of those colliders must carry PlayerMovement. The
	/// line is drawn red for 3 seconds.
	/// </summary>
	public virtual void Attack(string attackInfo)
	{
		print("Enemy Attack: " + attackInfo);
		float sightLens = 6;
		var beamStart = this.transform.position;
		beamStart.y = (this.transform.position.y + 4);
		var beamEnd = this.transform.position;
		beamEnd.x = (this.transform.position.x + (this.transform.forward.x * sightLens));
		beamEnd.y = (this.transform.position.y + 4);
		Debug.DrawLine(beamStart, beamEnd, Color.red, 3f);
		RaycastHit2D[] playerHit = Physics2D.LinecastAll(beamStart, beamEnd, (1 << (LayerMask.NameToLayer("Player"))));
		for( int i = 0; i < playerHit.Length; i++ ) {
			var hit = playerHit[i];
			((PlayerMovement)hit.collider.gameObject.GetComponent(typeof(PlayerMovement))).GotHit(1f);
		}
		
	}
	
	public virtual void CastSpell(int spellNumber)
	{
		print("Enemy Cast Spell: " + spellNumber);
	}
	
	/// <summary>
	/// Integer Random.Range excludes its upper bound, so every entry can be chosen, and a repeated
	/// id is picked more often.
	/// </summary>
	public virtual void AttackPlayer()
	{
		int randomIndex = UnityEngine.Random.Range(0, availableAttacks.Length);
		curAttackPattern = availableAttacks[randomIndex] ;
		patternStep = 0;
		inAttackPattern = true;
	}
	
	/// <summary>
	/// Arms the cooldown and triggers cast1 directly, without entering a pattern.
	/// </summary>
	public virtual void AttackSpell()
	{
		attackTimer = attackCooldown;
		enemyAnimator.SetTrigger("cast1");
	}
	
	/// <summary>
	/// Setting isDead stops the chase and pattern logic in Update and makes GotHit ignore further
	/// damage.
	/// </summary>
	public virtual void DidDie()
	{
		print("Died");
		enemyAnimator.SetTrigger("die");
		this.collider2D.enabled = false;
		isDead = true;
	}
	
	/// <summary>
	/// Records a projectile only when none is tracked and playerDistance exceeds both stopDistance
	/// and attackDistance, so only when the player is to the left and out of attack range.
	/// </summary>
	public virtual void SeeParticle(GameObject particleObject)
	{
		if (sawProjectile == null)
		{
			if (playerDistance > stopDistance)
			{
				if (playerDistance > attackDistance)
				{
					sawProjectile = particleObject;
				}
			}
		}

	}
	
	/// <summary>
	/// Knockback needs a non-kinematic body, so the flag is cleared first. A blocking enemy takes
	/// half damage and a weaker push: 10 damage from 50 hit points leaves 45 when blocking and 40
	/// otherwise. At 0 or below it dies instead of playing the hit reaction.
	/// </summary>
	public virtual void GotHit(float damage)
	{
		if (!(isDead))
		{
			this.rigidbody2D.isKinematic = false;
			if (isBlocking)
			{
				this.rigidbody2D.AddForce(-this.transform.forward * wasHitForceBlocked);
				hitPoints = (hitPoints - (damage / 2));
			}
			if (!(isBlocking))
			{
				this.rigidbody2D.AddForce(-this.transform.forward * wasHitForce);
				hitPoints = (hitPoints - damage);
			}
			if ((hitPoints <= 0))
			{
				DidDie();
			}
			else
			{
				enemyAnimator.SetTrigger("gotHit");
			}
		}
	}
	
	/// <summary>
	/// Moves curSpeed toward 0 at slowRate per second from either side, clamped so it cannot
	/// overshoot; the flag clears only at exactly 0. Example: 0.5 at slowRate 3 reaches 0 in about
	/// 0.17 seconds.
	/// </summary>
	public virtual void SlowDown()
	{
		if (curSpeed > 0f)
		{
			curSpeed = Mathf.Clamp(curSpeed - (Time.deltaTime * slowRate), 0, 1);
		}
		if (curSpeed < 0f)
		{
			curSpeed = Mathf.Clamp(curSpeed + (Time.deltaTime * slowRate), -1, 0);
		}
		enemyAnimator.SetFloat("speed", this.curSpeed);
		if (this.curSpeed == 0f)
		{
			slowDown = false;
		}
	}
	
	/// <summary>
	/// Accelerates toward -1 at 1 per second; the -1..0 clamp also zeroes any rightward speed at
	/// once when the direction changes.
	/// </summary>
	public virtual void WalkLeft()
	{
		isWalking = true;
		curSpeed = Mathf.Clamp(curSpeed - Time.deltaTime, -1, 0);
		enemyAnimator.SetFloat("speed", this.curSpeed);
		if (facingRight)
		{
			TurnLeft();
		}
	}
	
	public virtual void WalkRight()
	{
		isWalking = true;
		curSpeed = Mathf.Clamp(curSpeed + Time.deltaTime, 0, 1);
		enemyAnimator.SetFloat("speed", this.curSpeed);
		if (!(facingRight))
		{
			TurnRight();
		}
	}
	
	/// <summary>
	/// Starts a 180 degree turn about y that FixedUpdate animates; the target comes from the
	/// current rotation, so a call made mid-turn aims 180 degrees from wherever the enemy is at
	/// that moment.
	/// </summary>
	public virtual void TurnRight()
	{
		facingRight = true;
		isTurning = true;
		turnTimer = turnLength;
		newTurnAngle = (this.transform.eulerAngles.y + 180f);
		enemyAnimator.SetBool("facingRight", true);
	}
	
	public virtual void TurnLeft()
	{
		facingRight = false;
		isTurning = true;
		turnTimer = turnLength;
		newTurnAngle = (this.transform.eulerAngles.y + 180f);
		enemyAnimator.SetBool("facingRight", false);
	}
	
	/// <summary>
	/// Rotates by 180 degrees times the fraction of turnLength elapsed in each physics step, then
	/// snaps to newTurnAngle. Example: turnLength 0.25 and a 0.02 step turn 14.4 degrees per step.
	/// </summary>
	public virtual void FixedUpdate()
	{
		if (isTurning)
		{
			turnTimer -= Time.deltaTime;
			Vector3 temp = this.transform.eulerAngles;
			temp.y = (this.transform.eulerAngles.y + ((180f) * (Time.deltaTime / turnLength)));
			this.transform.eulerAngles = temp;
			if (turnTimer <= 0)
			{
				isTurning = false;
				turnTimer = 0;
				Vector3 turnedAngles = this.transform.eulerAngles;
				turnedAngles.y = newTurnAngle;
				this.transform.eulerAngles = turnedAngles;
			}
		}
	}
}
