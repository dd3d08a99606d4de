/*
 * The Main scene's level select is checked: buttons are locked or unlocked by PlayerPrefs keys and
 * load their levels when clicked.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Loads Main without World.Load, so PlayerPrefs set by the test are kept, then clicks Play to
	/// bring up the level buttons.
	/// </summary>
	static void OpenMainMenu()
	{
		Application.LoadLevel("Main");
		Engine.Frame();
		World.Click("Play");
	}

	[Fact]
	public void LevelButtonsUnlockWithTheirCodeAndLoadTheirLevels()
	{
		World.Load("Main");
		Assert.Null(World.Find("Level 1"));
		World.Click("Play");
		Assert.False(World.Click("Level 2"));
		World.Click("Back");
		Assert.Null(World.Find("Level 1"));
		World.Click("Twitter");
		Assert.Equal("https://twitter.com/intent/tweet?text=Playing Green Level&amp;lang=eng", Application.openedURL);

		for (int level = 2; level <= 9; level++)
		{
			PlayerPrefs.SetInt("abclevel" + level, 1);
		}
		// Level 1 needs no key, and levels 2 to 9 open only because their keys were set to 1
		// above.
		for (int level = 1; level <= 9; level++)
		{
			OpenMainMenu();
			Assert.True(World.Click("Level " + level));
			Assert.Equal("Green Level " + level, Application.loadedLevelName);
		}
	}

	[Fact]
	public void ALevelButtonStaysLockedWhenItsCodeIsMissingOrNotOne()
	{
		World.Load("Main");
		PlayerPrefs.SetInt("abclevel2", 1);
		PlayerPrefs.SetInt("abclevel3", 2);
		OpenMainMenu();
		Assert.True(World.Find("Level 2").GetComponent<Button>().interactable);
		Assert.False(World.Find("Level 3").GetComponent<Button>().interactable);
		Assert.False(World.Find("Level 4").GetComponent<Button>().interactable);
	}
}
