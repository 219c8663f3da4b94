/*
 * These tests rebuild the example scene before each test and drive it frame by frame through
 * Host.PlayFrame, holding keys where needed. They then check script fields, animator states and
 * console output. Play runs a fixed number of frames, while PlayUntil runs frames until a
 * condition holds and fails after a frame limit. Both Host and Console are static and shared by
 * every test, so test parallelization is turned off for the assembly.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the example's scene: what each script does in it, then the rules that this rests on.
public class SceneTests
{
	/// <summary>
	/// This is the frame length in seconds: 50 frames make one second.
	/// </summary>
	const float Frame = 0.02f;
	readonly enemyScript enemy;
	readonly Animator animator;
	readonly playerStats stats;

	/// <summary>
	/// xUnit creates a new instance of this class for every test, so this constructor builds a
	/// fresh daytime scene each time.
	/// </summary>
	public SceneTests()
	{
		Program.BuildScene(TimeOfDayState.Daytime);
		enemy = Get<enemyScript>("Enemy");
		animator = enemy.enemyAnimator;
		stats = Get<playerStats>("Player");
	}

	static T Get<T>(string name) where T : Component
	{
		return (T)GameObject.Find(name).GetComponent(typeof(T));
	}

	static void Play(int frames, params string[] keys)
	{
		for (int i = 0; i < frames; i++)
		{
			Host.PlayFrame(Frame, keys);
		}
	}

	/// <summary>
	/// The condition is checked before each frame, so when it already holds no frame is played. The
	/// test fails once most frames have passed without it holding.
	/// </summary>
	static void PlayUntil(Func<bool> done, int most)
	{
		for (int i = 0; !done(); i++)
		{
			Assert.True(i < most, "not reached in " + most + " frames");
			Host.PlayFrame(Frame);
		}
	}

	/// <summary>
	/// MonoBehaviour.print writes to Console, so the output is captured by swapping Console.Out.
	/// The finally block puts the old writer back even when the action throws, so a failing test
	/// does not swallow later output.
	/// </summary>
	static string Printed(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return printed.ToString();
	}

	// The enemy alone with the player, at x.
	void EnemyAt(float x)
	{
		// Removing the projectile keeps it from reaching the enemy. With no Projectile in the
		// scene, Find gives null and the stub's Destroy would throw, so this may be called only
		// once per test, before anything else has removed it.
		UnityEngine.Object.Destroy(GameObject.Find("Projectile"));
		enemy.transform.position = new Vector3(x, 0f, 0f);
	}

	[Fact]
	public void EnemyTurnsToThePlayerWalksUpAndStops()
	{
		EnemyAt(-12f);
		Play(13);
		Assert.True(enemy.facingRight);
		Assert.Equal(1f, enemy.transform.forward.x, 3);
		Play(40);
		Assert.Equal(1f, enemy.curSpeed, 3);
		Assert.Equal("Base Layer.Run Right", animator.state);
		Assert.True(enemy.transform.position.x > -11f);
		PlayUntil(() => enemy.transform.position.x > -enemy.stopDistance, 500);
		Play(25);
		Assert.Equal(0f, enemy.curSpeed);
		Assert.InRange(enemy.transform.position.x, -enemy.stopDistance, 0f);
	}

	[Theory]
	[InlineData(1, 1f)]
	[InlineData(2, 0.1f)]
	[InlineData(3, 0.1f)]
	[InlineData(4, 2f)]
	[InlineData(5, 0.5f)]
	[InlineData(6, 0.5f)]
	public void AttackPatternRunsToItsEndThenCoolsDown(int pattern, float cooldown)
	{
		EnemyAt(0.6f);
		enemy.availableAttacks = new int[] { pattern };
		Play(1);
		Assert.Equal(pattern, enemy.curAttackPattern);
		// A limit of 3000 frames gives each pattern up to 60 seconds to finish.
		PlayUntil(() => enemy.curAttackPattern == 0, 3000);
		Assert.Equal(0, enemy.patternStep);
		Assert.False(enemy.inAttackPattern);
		Assert.True(stats.hitPoints < 30);
		Assert.Equal(cooldown, enemy.attackCooldown);
		// The timer may already have been counted down by one frame, so the check allows anything
		// from cooldown minus 0.02 up to cooldown.
		Assert.InRange(enemy.attackTimer, cooldown - Frame, cooldown);
		// The frame budget covers the whole cooldown plus one frame. For a cooldown of 0.5 that is
		// 25 + 1 = 26 frames.
		PlayUntil(() => enemy.attackTimer == 0, (int)(cooldown / Frame) + 1);
	}

	[Fact]
	public void EnemyStrikesThePlayerUntilHeIsDead()
	{
		EnemyAt(0.6f);
		enemy.availableAttacks = new int[] { 4 };
		string printed = Printed(() => PlayUntil(() => stats.hitPoints < 30, 100));
		Assert.Contains("Enemy Attack: attack1", printed);
		Assert.Equal(29, stats.hitPoints);
		Assert.Equal(1, Get<gameControl>("Player").updateStatusBar);
		// Dropping hit points to 2 lets the next strikes kill the player, so the test can check
		// what the enemy does after that.
		stats.hitPoints = 2;
		PlayUntil(() => Get<PlayerMovement>("Player").isDead, 300);
		Assert.Equal(0, stats.hitPoints);
		int step = enemy.patternStep;
		// Blocking is forced on after the player's death, so the test can check that the enemy
		// clears it and that its pattern step no longer moves.
		animator.SetBool("isBlocking", true);
		Play(100);
		Assert.False(animator.GetBool("isBlocking"));
		Assert.False(enemy.isBlocking);
		Assert.Equal(step, enemy.patternStep);
	}

	[Fact]
	public void EnemyBlocksTheProjectileItSeesAndTakesHalfDamage()
	{
		GameObject projectile = GameObject.Find("Projectile");
		PlayUntil(() => enemy.forceBlock, 200);
		Assert.Same(projectile, enemy.sawProjectile);
		Assert.True(animator.GetBool("isBlocking"));
		PlayUntil(() => GameObject.Find("Projectile") == null, 200);
		Assert.Equal(45f, enemy.hitPoints);
		Play(1);
		Assert.False(enemy.forceBlock);
		Assert.False(animator.GetBool("isBlocking"));
	}

	[Fact]
	public void DebugKeysHitAndKillTheEnemy()
	{
		EnemyAt(10f);
		Play(1, "t");
		// GetKeyDown is true only in the first of these two frames, because in the second frame
		// "t" is also in the previous frame's keys. The enemy is therefore hit once, going from 50
		// to 45.
		Play(1, "t");
		Assert.Equal(45f, enemy.hitPoints);
		Assert.Equal("Base Layer.Get Hit", animator.state);
		Assert.Contains("Died", Printed(() => Play(1, "y")));
		Assert.True(enemy.isDead);
		Assert.False(enemy.collider2D.enabled);
		// A frame with no keys held makes the next "t" count as a fresh press. Since hit points
		// stay at 45, that press must have been ignored because the enemy is dead.
		Play(1);
		Play(60, "t");
		Assert.Equal(45f, enemy.hitPoints);
		Assert.Equal("Base Layer.Die", animator.state);
	}

	[Fact]
	public void GotHitHalvesDamageWhileBlockingAndDiesAtZero()
	{
		enemy.isBlocking = true;
		enemy.GotHit(10f);
		Assert.Equal(45f, enemy.hitPoints);
		// The stub keeps adding forces onto velocity, so the first push leaves 2. A velocity of 6
		// after the second push means that push added 4, double the blocked one.
		Assert.Equal(2f, enemy.rigidbody2D.velocity.x, 4);
		enemy.isBlocking = false;
		enemy.GotHit(10f);
		Assert.Equal(35f, enemy.hitPoints);
		Assert.Equal(6f, enemy.rigidbody2D.velocity.x, 4);
		Assert.False(enemy.isDead);
		enemy.GotHit(40f);
		Assert.True(enemy.isDead);
	}

	[Fact]
	public void PlayerPushesTheEnemyBackLessWhileItBlocks()
	{
		EnemyAt(0.6f);
		enemy.attackTimer = 2f;
		Play(5, "right");
		Assert.Equal(0.9f, enemy.transform.position.x, 4);
		Play(5, "right", "d");
		Assert.Equal(0.9f, enemy.transform.position.x, 4);
		animator.SetBool("isBlocking", true);
		Play(1);
		Play(5, "left");
		Assert.True(enemy.rigidbody2D.isKinematic);
		Assert.Equal(1f, enemy.transform.position.x, 4);
	}

	[Fact]
	public void EnemyCastsASpell()
	{
		enemy.AttackSpell();
		Assert.Equal(enemy.attackCooldown, enemy.attackTimer);
		Play(2);
		Assert.True(enemy.isCasting);
		Assert.Contains("Enemy Cast Spell: 3", Printed(() => enemy.CastSpell(3)));
	}

	[Fact]
	public void ProjectileFliesToTheEndOfItsRangeAndLeavesItsDeathParticle()
	{
		GameObject projectile = GameObject.Find("Projectile");
		// With y at 270 degrees, forward is (sin 270°, 0, cos 270°) = (-1, 0, 0), so the
		// projectile flies toward negative x.
		projectile.transform.eulerAngles = new Vector3(0f, 270f, 0f);
		Play(10);
		Assert.Equal(-1.6f, projectile.transform.position.x, 4);
		PlayUntil(() => GameObject.Find("Projectile") == null, 180);
		Assert.True(projectile.transform.position.x <= -30f);
		// The death particle is instantiated at the projectile's final position, and the stub's
		// Instantiate copies that position.
		Assert.Equal(projectile.transform.position.x, GameObject.Find("Death Particle").transform.position.x);
		Assert.Equal(50f, enemy.hitPoints);
	}

	[Fact]
	public void PlayerStatsChangeWithinTheirLimitsAndRaiseTheStatusBar()
	{
		stats.ChangeHitPoints(-5);
		// 30 - 5 = 25. The next change of +100 is clamped to 30, and spell points changed by -100
		// are clamped at 0.
		Assert.Equal(25, stats.hitPoints);
		Assert.Equal(1, Get<gameControl>("Player").updateStatusBar);
		stats.ChangeHitPoints(100);
		Assert.Equal(30, stats.hitPoints);
		stats.ChangeSpellPoints(-100);
		Assert.Equal(0, stats.spellPoints);
	}

	[Fact]
	public void StatusBarFlagPulsesOverTwoFrames()
	{
		gameControl control = Get<gameControl>("Player");
		control.updateStatusBar = 1;
		Play(1);
		// The flag goes 1, then 2 after one frame, then 0 after the next.
		Assert.Equal(2, control.updateStatusBar);
		Play(1);
		Assert.Equal(0, control.updateStatusBar);
	}

	[Theory]
	[InlineData(TimeOfDayState.Daytime, true, false, false)]
	[InlineData(TimeOfDayState.Sunset, false, true, false)]
	[InlineData(TimeOfDayState.Nighttime, false, false, true)]
	public void TimeOfDayPicksTheCameraAndBackground(TimeOfDayState timeOfDay, bool day, bool sunset, bool night)
	{
		Program.BuildScene(timeOfDay);
		lightControl light = Get<lightControl>("Light Control");
		Play(1);
		// Only the camera for the chosen time of day stays active, and the night background
		// replaces the day background only at night.
		Assert.Equal(day, light.mainCameraDay.gameObject.activeSelf);
		Assert.Equal(sunset, light.mainCameraSunset.gameObject.activeSelf);
		Assert.Equal(night, light.mainCameraNight.gameObject.activeSelf);
		Assert.Equal(!night, light.dayBackground.activeSelf);
		Assert.Equal(night, light.nightBackground.activeSelf);
	}

	[Fact]
	public void ParallaxFollowsTheCameraFromOneSecondOn()
	{
		parallaxScroll layer = Get<parallaxScroll>("Parallax Layer");
		Transform camera = layer.mainCamera.transform;
		layer.transform.position = new Vector3(5f, 0f, 0f);
		Play(10);
		camera.position = new Vector3(4f, 0f, 0f);
		// The 10 earlier frames plus up to 45 here make at most 55 frames, or 1.1 seconds, which
		// covers the one-second mark.
		PlayUntil(() => layer.didSet, 45);
		Assert.Equal(5f, layer.transform.position.x);
		camera.position = new Vector3(6f, 0f, 0f);
		Play(1);
		Assert.Equal(6f, layer.transform.position.x);
	}

	[Fact]
	public void PlayerSpriteGoesToTheCharacterSortingLayer()
	{
		Play(1);
		Assert.Equal("Character", Get<Renderer>("Player Sprite").sortingLayerName);
	}

	[Fact]
	public void HitBoxPrintsItsMessages()
	{
		hitBoxBody hitBox = Get<hitBoxBody>("Player");
		Assert.Contains("Trigger just got hit!", Printed(hitBox.onTriggerEnter));
		Assert.Contains("I just got hit!", Printed(hitBox.onCollisionEnter));
	}
}
