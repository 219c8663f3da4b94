// The start: plays Unity's part. Builds a scene of the scripts on the engine stand-in (stubs/) and plays it,
// one frame of 1/50 s for each line of standard input, the line's words being the keys held in that frame.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays the engine's part: it builds a fixed scene and drives it frame by frame from standard
/// input, printing one status line per frame.
/// </summary>
public static class Program
{
	public static void BuildScene(TimeOfDayState timeOfDay)
	{
		Host.Clear();
		// The object names given here are the names Main later passes to GameObject.Find, so
		// renaming one breaks those lookups.
		GameObject player = new GameObject("Player") { layer = LayerMask.NameToLayer("Player") };
		player.AddComponent<PlayerMovement>();
		player.AddComponent<playerStats>();
		player.AddComponent<gameControl>();
		player.AddComponent<hitBoxBody>();
		player.AddComponent<Collider2D>().size = new Vector3(0.5f, 10f, 0f);

		GameObject enemy = new GameObject("Enemy") { tag = "Enemy", layer = LayerMask.NameToLayer("Enemies") };
		// The enemy starts 20 units along x, turned to a yaw of 270 degrees.
		enemy.transform.position = new Vector3(20f, 0f, 0f);
		enemy.transform.eulerAngles = new Vector3(0f, 270f, 0f);
		Animator animator = enemy.AddComponent<Animator>();
		// Pairs each trigger name with an animator state name; Main prints the animator's state
		// after every frame.
		animator.triggerStates = new Dictionary<string, string>
		{
			{ "attack1", "Attack 1" }, { "jumpOver", "Running Jump Over" }, { "jumpBack", "Jump Backward" },
			{ "gotHit", "Get Hit" }, { "die", "Die" }, { "cast1", "Cast 1" },
		};
		// Together these three fields tie the state Base Layer.Attack 1 to a call of Attack with
		// the argument attack1, playing the part of an animation event.
		animator.eventState = "Base Layer.Attack 1";
		animator.eventMethod = "Attack";
		animator.eventArgument = "attack1";
		enemyScript script = enemy.AddComponent<enemyScript>();
		script.enemyAnimator = animator;
		script.availableAttacks = new int[] { 1, 2, 3, 4, 5, 6 };
		enemy.AddComponent<Rigidbody2D>();
		enemy.AddComponent<Collider2D>().size = new Vector3(1f, 10f, 0f);

		lightControl light = new GameObject("Light Control").AddComponent<lightControl>();
		light.timeOfDay = timeOfDay;
		// Only the day camera starts active; Main lists the active cameras each frame, so any
		// switch between them shows there.
		light.mainCameraDay = NewCamera("Day Camera", true);
		light.mainCameraSunset = NewCamera("Sunset Camera", false);
		light.mainCameraNight = NewCamera("Night Camera", false);
		light.dayBackground = new GameObject("Day Background");
		light.nightBackground = new GameObject("Night Background");

		// The parallax layer is given the day camera's object.
		new GameObject("Parallax Layer").AddComponent<parallaxScroll>().mainCamera = light.mainCameraDay.gameObject;

		GameObject sprite = new GameObject("Player Sprite");
		sprite.AddComponent<Renderer>();
		sprite.AddComponent<setToPlayerLayer>();

		GameObject projectile = new GameObject("Projectile");
		projectile.transform.eulerAngles = new Vector3(0f, 90f, 0f);
		particleScript particle = projectile.AddComponent<particleScript>();
		particle.deathParticle = new GameObject("Death Particle");
		particle.deathParticle.SetActive(false);
		projectile.AddComponent<Collider2D>().isTrigger = true;
	}

	static Camera NewCamera(string name, bool active)
	{
		// The active flag is set on the object before the Camera is added and returned.
		GameObject camera = new GameObject(name);
		camera.SetActive(active);
		return camera.AddComponent<Camera>();
	}

	public static void Main(string[] args)
	{
		// An optional first argument must name a TimeOfDayState exactly, for example Sunset; an
		// unknown name makes Enum.Parse throw before any frame runs.
		BuildScene(args.Length > 0 ? Enum.Parse<TimeOfDayState>(args[0]) : TimeOfDayState.Daytime);
		GameObject enemy = GameObject.Find("Enemy"), player = GameObject.Find("Player");
		enemyScript script = (enemyScript)enemy.GetComponent(typeof(enemyScript));
		playerStats stats = (playerStats)player.GetComponent(typeof(playerStats));
		PlayerMovement movement = (PlayerMovement)player.GetComponent(typeof(PlayerMovement));
		gameControl control = (gameControl)player.GetComponent(typeof(gameControl));
		lightControl light = (lightControl)GameObject.Find("Light Control").GetComponent(typeof(lightControl));
		// The camera column prints the names of those whose object is active, joined by commas.
		Camera[] cameras = { light.mainCameraDay, light.mainCameraSunset, light.mainCameraNight };
		Transform layer = GameObject.Find("Parallax Layer").transform;
		string line;
		// Reading stops at end of input, and frames are counted from 1.
		for (int frame = 1; (line = Console.ReadLine()) != null; frame++)
		{
			// Each line is one step of 0.02 s; empty entries are dropped, so a blank line holds no
			// keys and "a  d" holds a and d.
			Host.PlayFrame(0.02f, line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
			// Positions print with two decimals, so 19.876 shows as 19.88.
			Console.WriteLine($"frame {frame}: enemy x {enemy.transform.position.x:0.00} {script.enemyAnimator.state} hp {script.hitPoints}"
				+ $" pattern {script.curAttackPattern} step {script.patternStep} | player hp {stats.hitPoints}"
				+ $" dead {movement.isDead} bar {control.updateStatusBar}"
				+ $" | camera {string.Join(",", cameras.Where(c => c.gameObject.activeSelf).Select(c => c.gameObject.name))}"
				+ $" | parallax x {layer.position.x:0.00}");
		}
	}
}
