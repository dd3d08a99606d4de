/*
 * Small scenes are built from HidePlatform platforms, keys, a switch, a door and helper
 * components. The player is then moved by position or held keys, and colliders, sprites, colours
 * and parenting are checked. Platform, Key and Touch are the shared builders. Platforms give one
 * SpriteRenderer to all four sprite slots, keys are trigger circles at height 0.5, and Touch makes
 * one entry and one exit.
 */
using UnityEngine;
using Xunit;

public class PuzzleTests
{
	/// <summary>
	/// left, mid, right and flag share one SpriteRenderer, so mid.color shows the alpha of all of
	/// them. alphaColor 0.3 is the alpha used while the platform is hidden.
	/// </summary>
	static HidePlatform Platform(string name, float x, float y, string tag)
	{
		GameObject obj = Scenes.Box(name, x, y, 2, 0.5f, false);
		obj.tag = tag;
		HidePlatform platform = obj.AddComponent<HidePlatform>();
		platform.left = platform.mid = platform.right = platform.flag = obj.AddComponent<SpriteRenderer>();
		platform.groundCollider = obj.GetComponent<BoxCollider2D>();
		platform.alphaColor = 0.3f;
		return platform;
	}

	static T Key<T>(float x) where T : Component
	{
		GameObject key = Scenes.Child("Key", null, x, 0.5f);
		key.AddComponent<SpriteRenderer>();
		key.AddComponent<CircleCollider2D>().isTrigger = true;
		return key.AddComponent<T>();
	}

	/// <summary>
	/// The player sits on the key for one frame and then at x -10 for another, so each call is a
	/// separate touch that starts from outside.
	/// </summary>
	static void Touch(Component key)
	{
		PlayerHealth.instance.transform.position = key.transform.position;
		Engine.Frame();
		PlayerHealth.instance.transform.position = new Vector3(-10, 0.5f);
		Engine.Frame();
	}

	[Fact]
	public void AHiddenPlatformLetsThePlayerFallAndAShownOneHoldsIt()
	{
		HidePlatform platform = null;
		World.Load(() =>
		{
			Scenes.Player(0, 1);
			platform = Platform("Platform", 0, 0.25f, "Untagged");
			platform.currentStatus = true;
		});
		Engine.Run(0.5f);
		Assert.Equal(1, PlayerHealth.instance.transform.position.y, 2);
		Assert.Equal(1, platform.mid.color.a);

		// After hiding, the player falls below 0 and the alpha drops to alphaColor 0.3.
		platform.SetPlatformMode(false);
		Engine.Run(0.5f);
		Assert.True(PlayerHealth.instance.transform.position.y < 0);
		Assert.Equal(0.3f, platform.mid.color.a);
	}

	[Fact]
	public void KeysSwapOrToggleTheirPlatformsOnEachTouch()
	{
		PlatformKey swap = null;
		NewPlatformKey sides = null;
		StartPlatformKey toggle = null;
		HidePlatform a = null, b = null, left = null, right = null, single = null;
		World.Load(() =>
		{
			World.Ground();
			Scenes.Player(-10, 0.5f);
			a = Platform("A", 0, 5, "GroupA");
			b = Platform("B", 3, 5, "GroupB");
			swap = Key<PlatformKey>(0);
			swap.platformATag = "GroupA";
			swap.platformBTag = "GroupB";
			swap.KeyA = new Sprite { name = "A" };
			swap.KeyB = new Sprite { name = "B" };
			left = Platform("Left", 6, 5, "Untagged");
			right = Platform("Right", 9, 5, "Untagged");
			left.currentStatus = true;
			sides = Key<NewPlatformKey>(6);
			sides.LeftPlatform = left.gameObject;
			sides.RightPlatform = right.gameObject;
			single = Platform("Single", 12, 5, "Untagged");
			toggle = Key<StartPlatformKey>(12);
			toggle.platform = single.gameObject;
		});
		// Before any touch, the PlatformKey has already hidden GroupA, shown GroupB and set the
		// KeyA sprite.
		Assert.False(a.ReturnMode());
		Assert.True(b.ReturnMode());
		Assert.Same(swap.KeyA, swap.GetComponent<SpriteRenderer>().sprite);
		Touch(swap);
		Assert.True(a.ReturnMode());
		Assert.False(b.ReturnMode());
		Assert.Same(swap.KeyB, swap.GetComponent<SpriteRenderer>().sprite);
		Touch(swap);
		Assert.False(a.ReturnMode());
		Assert.True(b.ReturnMode());

		// left starts shown, so the first touch hides it and shows right, and the second swaps
		// them back.
		Touch(sides);
		Assert.False(left.ReturnMode());
		Assert.True(right.ReturnMode());
		Touch(sides);
		Assert.True(left.ReturnMode());
		Assert.False(right.ReturnMode());

		// The single platform starts hidden, so the first touch shows it and the second hides it.
		Touch(toggle);
		Assert.True(single.ReturnMode());
		Touch(toggle);
		Assert.False(single.ReturnMode());
	}

	[Fact]
	public void ASwitchLeftByThePlayerStartsThePlatformThatCarriesThePlayer()
	{
		MovingPlatform mover = null;
		PushSwitch push = null;
		World.Load(() =>
		{
			World.Ground(-10, 10);
			Scenes.Player(-8, 0.5f);
			mover = new GameObject("Mover").AddComponent<MovingPlatform>();
			mover.platform = Scenes.Box("Platform", 0, 0, 3, 0.5f, false);
			mover.platform.tag = "MoveingPlatform";
			mover.platformMovePoints = new[] { Scenes.Child("A", null, 0, 0).transform, Scenes.Child("B", null, 4, 0).transform };
			// With moveSpeed at 0 the platform stays at x 0 until the switch gives it push.speed
			// of 2.
			mover.moveSpeed = 0;
			GameObject button = Scenes.Box("Switch", -8, 0.5f, 1, 1, true);
			button.AddComponent<SpriteRenderer>();
			button.AddComponent<AudioSource>();
			push = button.AddComponent<PushSwitch>();
			push.onSwitch = new Sprite { name = "On" };
			push.speed = 2;
			push.movPlat = mover;
		});
		Transform player = PlayerHealth.instance.transform;
		Engine.Run(0.2f);
		Assert.Equal(0, mover.platform.transform.position.x);

		// Moving the player from the switch onto the platform leaves the switch's trigger, which
		// starts the platform.
		player.position = new Vector3(0, 1.5f);
		Engine.Run(1);
		Assert.Same(push.onSwitch, push.GetComponent<SpriteRenderer>().sprite);
		Assert.Equal(2, mover.moveSpeed);
		Assert.Single(push.GetComponent<AudioSource>().played);
		// The player becomes a child of the platform, so it rides along at a fixed x offset.
		Assert.Same(mover.platform.transform, player.parent);
		Assert.InRange(mover.platform.transform.position.x, 1.5f, 2.5f);
		float offset = player.position.x - mover.platform.transform.position.x;

		World.RunUntil(() => mover.platform.transform.position.x > 3.99f, 2);
		Assert.Equal(4, mover.platform.transform.position.x, 3);
		// After reaching B at 4 the platform turns back, and 0.5 s at 2 units per second brings it
		// to 3.
		Engine.Run(0.5f);
		Assert.Equal(3, mover.platform.transform.position.x, 1);
		Assert.Equal(3 + offset, player.position.x, 1);

		player.position = new Vector3(-8, 0.5f);
		Engine.Run(0.1f);
		Assert.Null(player.parent);
		player.position = new Vector3(-5, 0.5f);
		Engine.Run(0.1f);
		// Stepping onto the switch and off again plays no second sound.
		Assert.Single(push.GetComponent<AudioSource>().played);
	}

	[Fact]
	public void ALockedDoorBlocksAndAnOpenedOneOpensAndLetsThePlayerThrough()
	{
		DoorScript door = null;
		World.Load(() =>
		{
			World.Ground();
			Scenes.Player(0, 0.5f);
			GameObject obj = Scenes.Box("Door", 3, 1.5f, 0.4f, 3, true);
			obj.AddComponent<SpriteRenderer>();
			obj.AddComponent<AudioSource>();
			door = obj.AddComponent<DoorScript>();
			// The door has two BoxCollider2Ds: the trigger from Scenes.Box, and myCollider, which
			// blocks at BeforeWidth 1 until opening shrinks it to AfterWidth 0.
			door.myCollider = obj.AddComponent<BoxCollider2D>();
			door.BeforeWidth = new Vector2(1, 3);
			door.AfterWidth = new Vector2(0, 3);
			door.doorLocked = new Sprite { name = "Locked" };
			door.doorUnlock = new Sprite { name = "Unlock" };
			door.doorOpen = new Sprite { name = "Open" };
			door.doorOpenSoun = new AudioClip { name = "Door" };
			door.locker = Scenes.Child("Locker", obj.transform, 0, 2);
		});
		SpriteRenderer sprite = door.GetComponent<SpriteRenderer>();
		Transform player = PlayerHealth.instance.transform;
		Assert.Same(door.doorLocked, sprite.sprite);
		World.Hold("right", 1);
		Assert.InRange(player.position.x, 2.1f, 2.21f);
		Assert.False(door.locker.activeSelf);

		// OpenTheDoor(true) only unlocks the door. The open sprite, the locker and the sound come
		// once the player walks in.
		door.OpenTheDoor(true);
		Engine.Frame();
		Assert.Same(door.doorUnlock, sprite.sprite);
		Assert.Equal(door.AfterWidth, door.myCollider.size);
		World.Hold("right", 0.1f);
		Assert.Same(door.doorOpen, sprite.sprite);
		Assert.True(door.locker.activeSelf);
		Assert.Single(door.GetComponent<AudioSource>().played);
		World.Hold("right", 0.5f);
		Assert.True(player.position.x > 4);
		Assert.False(door.locker.activeSelf);
	}

	[Fact]
	public void WeightSwitchResizerRotaterAndDestroyMeDoTheirSmallJobs()
	{
		SwitchWeight weight = null;
		ColliderReSizer resizer = null;
		Rotater rotater = null;
		DestroyMe destroyMe = null;
		GameObject crate = null;
		World.Load(() =>
		{
			World.Ground();
			crate = Scenes.Box("Crate", 0, 0.5f, 1, 1, false);
			crate.tag = "Crate";
			crate.AddComponent<Rigidbody2D>();
			GameObject pad = Scenes.Box("Pad", 0, 0.25f, 1, 0.5f, true);
			weight = pad.AddComponent<SwitchWeight>();
			weight.sprit = pad.AddComponent<SpriteRenderer>();
			weight.onMode = new Sprite { name = "On" };
			weight.offMode = new Sprite { name = "Off" };
			resizer = Scenes.Box("Resizer", 10, 3, 1, 1, false).AddComponent<ColliderReSizer>();
			resizer.currentSize = new Vector2(1, 1);
			resizer.colSize = new Vector2(3, 0.5f);
			// The detector at x 5 watches the Crate tag. The resizer uses colSize while the
			// detector holds the crate and currentSize otherwise.
			resizer.target = Scenes.Box("Detector", 5, 0.5f, 1, 1, true).AddComponent<ColliderDetecter>();
			resizer.target.tagName = "Crate";
			rotater = new GameObject("Rotater").AddComponent<Rotater>();
			rotater.speed = 90;
			destroyMe = new GameObject("Debris").AddComponent<DestroyMe>();
			destroyMe.desTime = 0.5f;
		});
		Engine.Run(0.1f);
		Assert.Same(weight.onMode, weight.sprit.sprite);
		Assert.Equal(new Vector2(1, 1), resizer.GetComponent<BoxCollider2D>().size);

		crate.transform.position = new Vector3(5, 0.5f);
		Engine.Run(0.1f);
		Assert.Same(weight.offMode, weight.sprit.sprite);
		Assert.Equal(new Vector2(3, 0.5f), resizer.GetComponent<BoxCollider2D>().size);

		crate.transform.position = new Vector3(-5, 0.5f);
		float angle = rotater.transform.eulerAngles.z;
		Engine.Run(0.9f);
		Assert.Equal(new Vector2(1, 1), resizer.GetComponent<BoxCollider2D>().size);
		// 90 degrees per second over 0.9 s gives 81.
		Assert.Equal(81, rotater.transform.eulerAngles.z - angle, 1);
		// A desTime of 0.5 has passed by 1.1 s, so Debris is gone.
		Assert.True(destroyMe == null);
	}

	[Fact]
	public void TheDebugProbeFindsNoThreeDColliderAndEnemyKeepsItsData()
	{
		Test probe = null;
		Enemy data = null;
		World.Load(() =>
		{
			World.Ground();
			GameObject obj = new GameObject("Probe");
			probe = obj.AddComponent<Test>();
			probe.start = Scenes.Child("Start", obj.transform, 0, 1).transform;
			probe.end = Scenes.Child("End", obj.transform, 0, -1).transform;
			probe.groundMask = 1 << Scenes.GroundLayer;
			probe.isGround = true;
			data = obj.AddComponent<Enemy>();
			data.state = Enemy.Status.C;
			data.valForC = 2;
		});
		Engine.Run(0.1f);
		// isGround was set true beforehand and reads false after 0.1 s, even with 2D ground
		// between start and end.
		Assert.False(probe.isGround);
		Assert.Equal(Enemy.Status.C, data.state);
		Assert.Equal(2, data.valForC);
	}
}
