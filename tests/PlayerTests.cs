/*
 * PlayerController is driven by held keys and touch-button calls on flat ground, then checked for
 * position, velocity, animator values and sounds.
 */
using UnityEngine;
using Xunit;

public class PlayerTests
{
	[Fact]
	public void RightArrowRunsAndSpaceJumpsOnlyFromTheGround()
	{
		PlayerController player = null;
		World.Load(() =>
		{
			World.Ground();
			player = Scenes.Player(0, 0.5f);
		});
		Rigidbody2D body = player.GetComponent<Rigidbody2D>();
		Animator anim = player.GetComponent<Animator>();

		World.Hold("right", 0.5f);
		// 2.5 units in 0.5 s is a run speed of 5 units per second.
		Assert.Equal(2.5f, player.transform.position.x, 1);
		Assert.Equal(0.5f, player.transform.position.y, 2);
		Assert.True(anim.GetBool("IsGround"));
		Assert.Equal(1f, anim.GetFloat("Speed"));

		World.Hold("left", 0.1f);
		Assert.Equal(-1f, player.transform.localScale.x);

		// A 0.02 s hold is one frame of the 0.02 s step that RunUntil also counts by, which is
		// enough for one jump and one sound.
		World.Hold("space", 0.02f);
		Assert.Equal(7f, body.velocity.y, 0);
		Assert.Single(player.GetComponent<AudioSource>().played);
		World.Hold("right", 0.2f);
		Assert.Equal(3f, body.velocity.x);

		float rising = body.velocity.y;
		// Space in the air does not jump again: vertical velocity keeps falling and no second
		// sound plays.
		World.Hold("space", 0.02f);
		Assert.True(body.velocity.y < rising);
		Assert.False(anim.GetBool("IsGround"));
		Assert.Single(player.GetComponent<AudioSource>().played);
	}

	[Fact]
	public void TouchButtonsDriveTheSameMovesWhenMobile()
	{
		PlayerController player = null;
		World.Load(() =>
		{
			World.Ground();
			player = Scenes.Player(0, 0.5f);
			player.mobile = true;
		});
		Rigidbody2D body = player.GetComponent<Rigidbody2D>();

		// With mobile set, MoveButton(-1) wins over the held right key: 0.2 s at 5 units per
		// second ends at x -1.
		player.MoveButton(-1);
		World.Hold("right", 0.2f);
		Assert.Equal(-1f, player.transform.position.x, 1);
		Assert.Equal(-1f, player.transform.localScale.x);

		player.AttackButton(true);
		Engine.Frame();
		Assert.Equal(0f, body.velocity.x);
		Assert.True(player.GetComponent<Animator>().GetBool("IsAttack"));

		player.JumpButton(true);
		Engine.Frame();
		Assert.True(body.velocity.y > 6);
	}

	[Fact]
	public void AttackKeyStopsThePlayerAndItsDamagerHurtsTheEnemyItTouches()
	{
		PlayerController player = null;
		EnemyHealth enemy = null;
		World.Load(() =>
		{
			World.Ground();
			player = Scenes.Player(0, 0.5f);
			GameObject target = Scenes.Box("Target", 1.5f, 0.5f, 1, 1, true);
			target.tag = "Enemy";
			enemy = target.AddComponent<EnemyHealth>();
			enemy.Life = 100;
			enemy.AnimYes = false;
		});

		// Holding right with c leaves the player at x 0, so attacking stops the run. Each hit
		// takes 25 of the target's 100.
		World.Hold("right+c", 0.1f);
		Assert.Equal(0f, player.transform.position.x, 2);
		Assert.True(player.EnemyDamager.activeSelf);
		Assert.Equal(75, enemy.currentLife);

		// The damager is off again after 0.1 s, so the next hit needs a new press.
		Engine.Run(0.1f);
		Assert.False(player.EnemyDamager.activeSelf);
		World.Hold("space+c", 0.1f);
		Assert.True(player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("JumpAttack"));
		Assert.Equal(50, enemy.currentLife);
	}

	[Fact]
	public void CameraKeepsItsOffsetToThePlayer()
	{
		World.Load("Green Level 1");
		Transform camera = World.Find("Main Camera").transform;
		World.Hold("right", 1);
		Vector3 player = GameObject.FindGameObjectWithTag("Player").transform.position;
		Assert.Equal(5f, player.x, 2);
		Assert.Equal(player.x, camera.position.x, 3);
		Assert.Equal(player.y + 0.5f, camera.position.y, 3);
		Assert.Equal(-10f, camera.position.z);

		World.Load(() =>
		{
			Scenes.Player(2, 0.5f);
			// A camera that starts at z -10 in a fresh scene keeps that z.
			new GameObject("Main Camera").AddComponent<CamaraController>().transform.position = new Vector3(2, 1, -10);
		});
		Assert.Equal(-10f, World.Find("Main Camera").transform.position.z);
	}
}
