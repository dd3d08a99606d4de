/*
 * Whole levels or small built scenes are played, then the state shown by GameManager,
 * PlayerHealth, TimeSetup and the pickups is checked. World.Load clears PlayerPrefs before
 * loading, so any saved level code a test checks was written by that run or set after the load.
 * Several tests rely on layout facts of "Green Level 1": a coin within 0.6 s of running, water
 * before a life pack, a checkpoint near x 15.3 and a finish near x 36.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
	[Fact]
	public void TouchingACoinTakesItAndCountsItInTheTopMenu()
	{
		World.Load("Green Level 1");
		World.Hold("right", 0.6f);
		Assert.Equal("1", GameManager.instance.TopMenuGoldText.text);
		// One Gold-tagged object remains after the pickup, so the level holds two coins, which the
		// star test relies on.
		Assert.Single(GameObject.FindGameObjectsWithTag("Gold"));
		Assert.NotNull(World.Find("Gold Effect"));
	}

	[Fact]
	public void WaterHurtsAndSplashesAndALifePackHeals()
	{
		World.Load("Green Level 1");
		PlayerHealth health = PlayerHealth.instance;
		Animator anim = health.GetComponent<Animator>();
		// Inserting at index 0 puts Hurt first in the state list, so IsName can report it while
		// the Hurt bool is set.
		anim.states.Insert(0, ("Hurt", a => a.GetBool("Hurt")));
		Assert.False(World.Find("Water").GetComponent<MeshRenderer>().enabled);

		Engine.Hold("right", true);
		// RunUntil stops at the first frame with life under 100, so the check sees the water's
		// first hit alone: 100 to 70.
		World.RunUntil(() => health.currentLife < 100, 3);
		Engine.Hold("right", false);
		Assert.Equal(70, health.currentLife);
		Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsName("Hurt"));
		Assert.Contains(health.hitSound, health.GetComponent<AudioSource>().played);
		Assert.NotNull(World.Find("Splash"));
		Engine.Frame();
		// The fill follows life out of 100: 70 gives 0.7, checked to three decimals after one more
		// frame.
		Assert.Equal(0.7f, World.Find("Health").GetComponent<Image>().fillAmount, 3);

		World.Hold("right", 1);
		Assert.Equal(90, health.currentLife);
		Assert.Null(World.Find("LifePack"));
	}

	[Fact]
	public void SpikesHurtOnEveryStepAndAnEnemySawByItsDamage()
	{
		World.Load(() =>
		{
			World.Ground();
			Scenes.Player(0, 0.5f);
			Scenes.Box("Spikes", 0, 0.25f, 1, 0.5f, true).AddComponent<PlayerKilling>().KillRate = 2;
			Scenes.Box("Saw", 10.7f, 0.5f, 0.5f, 0.5f, true).tag = "EnemySaw";
		});
		Engine.Run(0.1f);
		// 0.1 s on the spikes takes 12 life, more than one KillRate of 2, so the damage repeats
		// while the player stands there.
		Assert.Equal(88, PlayerHealth.instance.currentLife);

		PlayerHealth.instance.transform.position = new Vector3(10, 0.5f);
		Engine.Run(0.1f);
		Assert.Equal(78, PlayerHealth.instance.currentLife);
	}

	[Fact]
	public void ALifePackNeverRaisesHealthAbove100()
	{
		World.Load(() =>
		{
			World.Ground();
			Scenes.Player(0, 0.5f);
			LifePack pack = Scenes.Box("LifePack", 2, 0.5f, 0.5f, 0.5f, true).AddComponent<LifePack>();
			pack.lifeAmount = 20;
			pack.lifeParticle = Scenes.Effect("Life Effect");
		});
		PlayerHealth.instance.currentLife = 95;
		World.Hold("right", 0.5f);
		// 95 plus lifeAmount 20 would be 115, and the result is held at 100.
		Assert.Equal(100, PlayerHealth.instance.currentLife);
	}

	[Fact]
	public void TheHealthBarIsEmptyWhenThePlayerIsGone()
	{
		World.Load("Green Level 1");
		PlayerHealth.instance.gameObject.SetActive(false);
		Engine.Frame();
		Assert.Equal(0, World.Find("Health").GetComponent<Image>().fillAmount);
	}

	[Fact]
	public void ADeathBringsThePlayerBackAtTheLastCheckpointWithALifeLess()
	{
		World.Load("Green Level 1");
		World.Hold("right", 3.9f);
		Assert.Null(World.Find("CheckPoint"));
		Vector3 checkpoint = GameManager.instance.playerPos;
		Assert.Equal(15.3f, checkpoint.x, 1);

		World.RunUntil(() => GameObject.FindGameObjectWithTag("Player") == null, 3);
		Assert.Null(GameObject.FindGameObjectWithTag("Player"));
		Assert.NotNull(World.Find("Blood"));
		// The player is still absent 2.4 s after the death and is back by 2.6 s.
		Engine.Run(2.4f);
		Assert.Null(GameObject.FindGameObjectWithTag("Player"));

		Engine.Run(0.2f);
		Assert.Equal(checkpoint.x, GameObject.FindGameObjectWithTag("Player").transform.position.x, 2);
		Assert.Equal(100, PlayerHealth.instance.currentLife);
		Assert.True(GameManager.instance.Life2.activeSelf);
		Assert.False(GameManager.instance.Life3.activeSelf);
	}

	[Fact]
	public void ADeathOnTheLastLifeOpensTheGameOverMenu()
	{
		World.Load("Green Level 1");
		GameManager manager = GameManager.instance;
		// currntLifePack at 1 makes this death the last one. The second of running first gives the
		// timer a whole second to report.
		manager.currntLifePack = 1;
		Engine.Run(1);
		PlayerHealth.instance.DamageLife(100);
		Engine.Run(0.1f);

		Assert.True(manager.OverMenu.activeSelf);
		Assert.Same(manager.gameOver, manager.ribon.sprite);
		Assert.Equal("Gold :0", manager.GameOverGoldText.text);
		Assert.Equal("Time :1 Sec", manager.GameOverTimeText.text);
		Assert.False(manager.TopMenu.activeSelf);
		Assert.False(manager.ControlButton.activeSelf);
		// Click returns false because Next cannot be used on a game-over result.
		Assert.False(World.Click("Next"));
		Engine.Run(2);
		// GetTime stays at 1 after two more seconds, so the timer stopped when the game ended.
		Assert.Equal(1, manager.times.GetTime());
	}

	[Fact]
	public void TheFinishShowsTheResultStopsThePlayerAndUnlocksTheNextLevel()
	{
		World.Load("Green Level 1");
		GameManager manager = GameManager.instance;
		PlayerHealth.instance.transform.position = new Vector3(36, 0.5f);
		World.Hold("right", 0.4f);

		Assert.True(manager.OverMenu.activeSelf);
		Assert.Same(manager.levelEnd, manager.ribon.sprite);
		Assert.True(manager.Star1.activeSelf);
		Assert.Equal("Gold :0", manager.GameOverGoldText.text);
		Assert.Equal("Time :0 Sec", manager.GameOverTimeText.text);
		Assert.False(PlayerController.instance.enabled);
		// Finishing writes 1 under abclevel2, the key MenuTests use to unlock the Level 2 button.
		Assert.Equal(1, PlayerPrefs.GetInt("abclevel2"));
	}

	[Theory]
	[InlineData(0, -1, 1)]
	[InlineData(2, -1, 2)]
	[InlineData(2, 20, 3)]
	public void StarsCountAllTheGoldAndATimeWithinBestTime(int gold, float bestTime, int stars)
	{
		World.Load("Green Level 1");
		GameManager manager = GameManager.instance;
		manager.bestTime = bestTime;
		for (int i = 0; i < gold; i++)
		{
			manager.GoldCollection();
		}
		manager.Finisher();
		Engine.Run(0.1f);
		Assert.Equal(stars, new[] { manager.Star1, manager.Star2, manager.Star3 }.Count(star => star.activeSelf));
	}

	[Fact]
	public void TheLevelCodeIsSavedOnlyWhenItIsNotThere()
	{
		World.Load("Green Level 1");
		// Set after World.Load clears PlayerPrefs, so the 0 reaches Finisher, which leaves an
		// existing key as it is.
		PlayerPrefs.SetInt("abclevel2", 0);
		GameManager.instance.Finisher();
		Engine.Run(0.1f);
		Assert.Equal(0, PlayerPrefs.GetInt("abclevel2"));
	}

	/// <summary>
	/// Builds a scene holding one Text and a TimeSetup with the given display form, and returns the
	/// Text it writes to.
	/// </summary>
	static Text Timer(State form)
	{
		TimeSetup timer = null;
		World.Load(() =>
		{
			GameObject time = new GameObject("Time");
			time.AddComponent<Text>();
			timer = time.AddComponent<TimeSetup>();
			timer.TimeState = form;
		});
		return timer.GetComponent<Text>();
	}

	[Fact]
	public void TheTimerShowsSecondsAndGoesOnAfterAPauseFromWhereItStopped()
	{
		Text text = Timer(State.Seconds);
		Engine.Run(2.5f);
		Assert.Equal("2 Sec", text.text);
		TimeSetup.instance.PauseMode(true);
		Engine.Run(3);
		Assert.Equal("2 Sec", text.text);
		TimeSetup.instance.PauseMode(false);
		Engine.Run(1);
		// 2.5 s before the pause and 1 s after it make 3.5 counted seconds, shown as 3. The 3
		// paused seconds are not counted.
		Assert.Equal("3 Sec", text.text);
	}

	[Fact]
	public void TheTimerShowsMinutesAndSeconds()
	{
		Text text = Timer(State.SecondsAndMinutes);
		Engine.Run(65.5f);
		// 65.5 s splits into 1 minute and 5 whole seconds.
		Assert.Equal("1 m : 5 s", text.text);
	}

	[Fact]
	public void PauseStopsTimeAndThePauseMenuResumesRestartsOrLeaves()
	{
		World.Load("Green Level 1");
		GameManager manager = GameManager.instance;
		Engine.Run(1.5f);
		World.Click("Pause");
		Assert.Equal(0, Time.timeScale);
		Assert.NotNull(World.Find("PauseMenu"));
		Assert.False(manager.TopMenu.activeSelf);
		Assert.False(manager.ControlButton.activeSelf);
		Engine.Run(2);
		// With timeScale at 0, the 2 paused seconds add nothing, so GetTime stays at the 1 whole
		// second reached by 1.5 s.
		Assert.Equal(1, manager.times.GetTime());

		World.Click("Play");
		Assert.Equal(1, Time.timeScale);
		Assert.True(manager.TopMenu.activeSelf);
		Assert.Null(World.Find("PauseMenu"));
		Engine.Run(1);
		Assert.Equal(2, manager.times.GetTime());

		World.Click("Pause");
		World.Click("Restart");
		Assert.Equal("Green Level 1", Application.loadedLevelName);
		// Restart reloads the same scene, so a new GameManager replaces the old one and timeScale
		// is back at 1.
		Assert.NotSame(manager, GameManager.instance);
		Assert.Equal(1, Time.timeScale);

		World.Click("Pause");
		World.Click("Main Menu");
		Assert.Equal("Main", Application.loadedLevelName);
	}

	[Fact]
	public void ResultMenuButtonsAndGoToHomeLoadTheirScenes()
	{
		World.Load("Green Level 1");
		GameManager.instance.Finisher();
		Engine.Frame();
		World.Click("Next");
		Assert.Equal("Green Level 2", Application.loadedLevelName);

		GameManager manager = GameManager.instance;
		manager.Finisher();
		Engine.Frame();
		World.Click("Restart");
		Assert.Equal("Green Level 2", Application.loadedLevelName);
		Assert.NotSame(manager, GameManager.instance);

		GameManager.instance.Finisher();
		Engine.Frame();
		World.Click("Main Menu");
		Assert.Equal("Main", Application.loadedLevelName);

		World.Load(() => new GameObject("Home").AddComponent<GoToHome>().levelName = "Green Level 3");
		World.Find("Home").GetComponent<GoToHome>().GoToMain();
		Engine.Frame();
		Assert.Equal("Green Level 3", Application.loadedLevelName);
	}

	[Fact]
	public void LoadingASceneThatWasNeverRegisteredLeavesTheCurrentOneRunning()
	{
		World.Load("Green Level 1");
		GameManager.instance.nextScene = "Green Level 10";
		GameManager.instance.NextSceneIs();
		Engine.Run(1);
		Assert.Equal("Green Level 1", Application.loadedLevelName);
		// The timer reaching "1 Sec" shows the level kept running through the second after the
		// failed load.
		Assert.Equal("1 Sec", GameManager.instance.topMenuTimeText.text);
	}
}
