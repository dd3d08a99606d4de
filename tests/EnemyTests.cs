/*
 * Enemy components are built into scripted scenes, then checked for health, animation state,
 * position and facing after set amounts of simulated time. Each test alternates Engine.Run or
 * Engine.Frame with assertions, so every assertion depends on the time advanced before it.
 * Detector and Guard build the trigger boxes and settings that EnemyMovement and EnemyHumanAI
 * read, and their positions and widths decide when the player counts as seen or in reach.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EnemyTests
{
	[Fact]
	public void EnemyHealthTakesDamageShowsHurtAndDiesBleeding()
	{
		EnemyHealth enemy = null;
		World.Load(() => enemy = Scenes.LandEnemyAt(0, 2).body.GetComponent<EnemyHealth>());
		// The two hits add up to 50: after 20 damage the bar reads 30, and 30 more removes the
		// enemy.
		enemy.DamageLife(20);
		Engine.Frame();
		Assert.Equal(30, enemy.healthBar.value);
		Assert.Equal(4, enemy.anim.GetInteger("EnemyState"));
		Assert.Single(enemy.GetComponent<AudioSource>().played);

		enemy.DamageLife(30);
		Engine.Frame();
		// Unity's overloaded == reports a destroyed object as null while the C# reference still
		// exists, so Assert.Null would not see the destruction.
		Assert.True(enemy == null);
		Assert.NotNull(World.Find("Blood"));
	}

	[Fact]
	public void PatrollingEnemiesMoveBetweenTheirPointsAndBleedWhenTheirBodyIsKilled()
	{
		LandEnemy land = null;
		FlyEnemy fly = null;
		World.Load(() =>
		{
			land = Scenes.LandEnemyAt(0, 2);
			fly = new GameObject("FlyEnemy").AddComponent<FlyEnemy>();
			fly.TargetPoints = new[] { Scenes.Child("A", fly.transform, 0, 5).transform, Scenes.Child("B", fly.transform, 4, 8).transform };
			fly.Speed = 2;
			fly.BloodParticle = Scenes.Effect("Feathers");
			fly.flyBody = Scenes.Box("Bird", 2, 6, 1, 1, true, fly.transform);
		});
		Engine.Run(0.5f);
		Assert.InRange(land.body.transform.position.x, -1, -0.5f);
		Assert.Equal(0.5f, land.body.transform.position.y);
		Assert.Equal(1, land.body.transform.localScale.x);
		// The range fits a straight move at Speed 2 from (2, 6) toward A at (0, 5): one unit along
		// that path of about 2.24 lowers y by about 0.45, to about 5.55.
		Assert.InRange(fly.flyBody.transform.position.y, 5.4f, 5.6f);

		Engine.Run(2);
		Assert.InRange(land.body.transform.position.x, -1.5f, 0);
		Assert.Equal(-1, land.body.transform.localScale.x);
		// By 2.5 s the bird has passed A, about 1.12 s away, and is heading for B, so y is above
		// 5.5 and no higher than B's 8.
		Assert.InRange(fly.flyBody.transform.position.y, 5.5f, 8);
		Assert.Equal(-1, fly.flyBody.transform.localScale.x);

		Object.Destroy(land.body);
		Object.Destroy(fly.flyBody);
		Engine.Run(0.1f);
		Assert.True(land == null && fly == null);
		Assert.NotNull(World.Find("Blood"));
		Assert.NotNull(World.Find("Feathers"));
	}

	[Fact]
	public void HumanEnemyWalksRunsAtThePlayerStopsToAttackAndTakesHits()
	{
		EnemyMovement enemy = null;
		HumanEnemy human = null;
		World.Load(() =>
		{
			World.Ground();
			Scenes.Player(-15, 0.5f);
			enemy = new GameObject("Human").AddComponent<EnemyMovement>();
			enemy.enemyBody = Scenes.Box("Body", 0, 0.5f, 1, 1, false, enemy.transform);
			human = enemy.me = enemy.enemyBody.AddComponent<HumanEnemy>();
			enemy.enemyBody.AddComponent<Animator>();
			human.Parent = enemy.gameObject;
			human.BooldEffect = Scenes.Effect("Blood");
			human.bar = Scenes.Child("Bar", enemy.enemyBody.transform, 0, 1).AddComponent<Slider>();
			human.enemySaw = Scenes.Box("EnemySaw", 0.8f, 0, 0.5f, 0.5f, true, enemy.enemyBody.transform);
			human.enemySaw.SetActive(false);
			enemy.wayPoints = new[] { Scenes.Child("A", enemy.transform, -3, 0.5f).transform, Scenes.Child("B", enemy.transform, 3, 0.5f).transform };
			enemy.walkSpeed = 1;
			enemy.runSpeed = 3;
			// See spans x -7 to 7 around the enemy root and Reach spans 4 to 6, so a player at -15
			// is unseen, at 6.5 is seen but out of reach, and at 5 is in reach.
			enemy.playerFind = Detector("See", enemy.transform, 0, 14);
			enemy.AttackToPlayer = Detector("Reach", enemy.transform, 5, 2);
			enemy.groundChecker = Scenes.Child("GroundChecker", enemy.enemyBody.transform, 0, -0.6f).transform;
			enemy.wallChecker = Scenes.Child("WallChecker", enemy.enemyBody.transform, 0.7f, 0).transform;
			enemy.groundMask = 1 << Scenes.GroundLayer;
		});
		Transform body = enemy.enemyBody.transform;
		Animator anim = body.GetComponent<Animator>();
		Transform player = PlayerHealth.instance.transform;

		Engine.Run(0.5f);
		Assert.Equal(1, anim.GetInteger("EnemyState"));
		Assert.InRange(body.position.x, -1, -0.3f);
		Assert.Equal(-1, body.localScale.x);

		player.position = new Vector3(6.5f, 0.5f);
		Engine.Run(0.5f);
		Assert.Equal(2, anim.GetInteger("EnemyState"));
		Assert.Equal(1, body.localScale.x);
		Assert.InRange(body.position.x, 0, 1);

		player.position = new Vector3(5, 0.5f);
		Engine.Run(0.1f);
		Assert.Equal(0, anim.GetInteger("EnemyState"));
		// EnemySawSetup is called by hand with 1 and then 0 to show that it turns the saw object
		// on and off.
		human.EnemySawSetup(1);
		Assert.True(human.enemySaw.activeSelf);
		human.EnemySawSetup(0);
		Assert.False(human.enemySaw.activeSelf);

		// With the player 1.3 units left of the body, a 0.1 s hold of c lands one hit:
		// currentHealth drops to 25 and the bar reads 50.
		player.position = new Vector3(body.position.x - 1.3f, 0.5f);
		World.Hold("c", 0.1f);
		Assert.Equal(25, human.currentHealth);
		Assert.Equal(50, human.bar.value);
		Engine.Run(0.5f);
		Assert.Equal(4, anim.GetInteger("EnemyState"));
		human.HitEnter(0);
		Engine.Frame();
		Assert.NotEqual(4, anim.GetInteger("EnemyState"));

		World.Hold("c", 0.1f);
		Assert.Equal(0, human.currentHealth);
		Assert.NotNull(World.Find("Blood"));
		// The body is still there 0.9 s after the killing hit and gone 0.2 s later, so removal is
		// delayed.
		Engine.Run(0.9f);
		Assert.False(enemy == null);
		Engine.Run(0.2f);
		Assert.True(enemy == null);
	}

	/// <summary>
	/// Builds a trigger box at height 0.5, one unit tall, centred at x with the given width under
	/// parent, with ColliderDetecter set to the Player tag.
	/// </summary>
	static ColliderDetecter Detector(string name, Transform parent, float x, float width)
	{
		ColliderDetecter detector = Scenes.Box(name, x, 0.5f, width, 1, true, parent).AddComponent<ColliderDetecter>();
		detector.tagName = "Player";
		return detector;
	}

	/// <summary>
	/// Builds an EnemyHumanAI on its own box with no patrol points, so it walks toward ground edges
	/// instead. The Animator gets an Attack state that is current while EnemyState is 3. The eye
	/// trigger covers x 0 to 4 ahead of the guard, and enemyScript is set through Engine.SetField
	/// rather than by assignment.
	/// </summary>
	static EnemyHumanAI Guard(float x)
	{
		GameObject enemy = Scenes.Box("Guard", x, 0.5f, 1, 1, false);
		enemy.AddComponent<Rigidbody2D>();
		enemy.AddComponent<Animator>().states.Add(("Attack", a => a.GetInteger("EnemyState") == 3));
		EnemyHumanAI guard = enemy.AddComponent<EnemyHumanAI>();
		guard.TargetPoints = new Transform[0];
		guard.walkSpeed = 2;
		guard.runSpeed = 4;
		guard.waitTime = 0.5f;
		guard.MinDist = 1.5f;
		guard.groundMask = guard.edgDetecterMask = 1 << Scenes.GroundLayer;
		guard.groundChecker = Scenes.Child("GroundChecker", enemy.transform, 0, -0.6f).transform;
		guard.edgeDetecter = Scenes.Child("EdgeDetecter", enemy.transform, 1, -1).transform;
		guard.wallDetecter = Scenes.Child("WallDetecter", enemy.transform, 1, 0).transform;
		guard.PlayerDamager = Scenes.Box("Hit", 1, 0, 1, 1, true, enemy.transform);
		guard.PlayerDamager.AddComponent<PlayerDamager>().DamageRate = 10;
		CollisitionDetection eye = Scenes.Box("Eye", 2, 0, 4, 1, true, enemy.transform).AddComponent<CollisitionDetection>();
		Engine.SetField(eye, "enemyScript", guard);
		return guard;
	}

	[Fact]
	public void HumanEnemyAIPatrolsOrWalksToAnEdgeWaitsTurnsThenRunsAtThePlayerAndAttacks()
	{
		EnemyHumanAI guard = null, patrol = null;
		World.Load(() =>
		{
			// Ground(0, 10) spans x -5 to 5, so the guard walking right at 2 units per second
			// stops short of x 5, waits waitTime 0.5 s, then turns to -1.
			World.Ground(0, 10);
			Scenes.Player(-4, 0.5f);
			guard = Guard(0);
			World.Ground(50, 10);
			patrol = Guard(50);
			// The patrol starts at 50 and walks to A at 48 first, then back past its start toward
			// B at 51.
			patrol.TargetPoints = new[] { Scenes.Child("A", null, 48, 0.5f).transform, Scenes.Child("B", null, 51, 0.5f).transform };
		});
		Animator anim = guard.GetComponent<Animator>();

		Engine.Run(1);
		Assert.Equal(1, anim.GetInteger("EnemyState"));
		Assert.InRange(guard.transform.position.x, 1.5f, 2.5f);
		Assert.InRange(patrol.transform.position.x, 47.9f, 48.2f);
		Engine.Run(1.6f);
		Assert.InRange(patrol.transform.position.x, 50.5f, 51.05f);
		Assert.Equal(0, anim.GetInteger("EnemyState"));
		Assert.InRange(guard.transform.position.x, 4.4f, 4.8f);
		Assert.Equal(1, guard.transform.localScale.x);
		Engine.Run(0.6f);
		Assert.Equal(-1, guard.transform.localScale.x);

		World.RunUntil(() => guard.DetectPlayer, 5);
		Engine.Frame();
		Assert.Equal(2, anim.GetInteger("EnemyState"));
		Assert.True(guard.GetComponent<Rigidbody2D>().velocity.x == -4);
		World.RunUntil(() => anim.GetInteger("EnemyState") == 3, 2);
		Engine.Run(0.1f);
		Assert.True(guard.PlayerDamager.activeSelf);
		// A velocity of -4 is runSpeed toward the player on the left. 90 is 100 less one
		// DamageRate of 10, and a gap of 1 to 1.5 fits MinDist 1.5.
		Assert.Equal(90, PlayerHealth.instance.currentLife);
		Assert.InRange(guard.transform.position.x - PlayerHealth.instance.transform.position.x, 1, 1.5f);
	}
}
