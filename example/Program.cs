// The start: does the engine's part (scenes, frames, the player's keys and clicks) and plays the game from standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

// Scenes must be registered first, because LoadLevel accepts only registered names and only
// records the pending one. The Frame call that follows builds, awakes and starts the menu before
// the first Show.
Scenes.Register();
Application.LoadLevel("Main");
Engine.Frame();
Show();
string line;
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
{
	// Splitting at the first space only keeps a name with spaces whole: "click Level 3" gives
	// words ["click", "Level 3"], and "hold left+space 0.5" gives keysAndTime ["left+space",
	// "0.5"].
	string[] words = line.Trim().Split(' ', 2);
	string[] keysAndTime = words.Length > 1 ? words[1].Split(' ') : new string[0];
	if (words[0] == "click" && words.Length > 1)
	{
		// Only buttons on active objects are searched, so buttons on hidden panels report that
		// they cannot be clicked; of two active buttons with one name, the one created earlier
		// wins.
		Button button = Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == words[1]);
		if (button == null || !Engine.Click(button))
		{
			Console.WriteLine(words[1] + " cannot be clicked");
		}
		// A frame runs even after a failed click, so a scene load requested by a click handler is
		// carried out before Show.
		Engine.Frame();
	}
	else if (words[0] == "hold" && keysAndTime.Length == 2 && float.TryParse(keysAndTime[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float held))
	{
		string[] keys = keysAndTime[0].Split('+');
		keys.ToList().ForEach(key => Engine.Hold(key, true));
		// Run turns seconds into 0.02-second frames, so 0.5 gives 25; the keys are released
		// afterwards so that none stays held.
		Engine.Run(held);
		keys.ToList().ForEach(key => Engine.Hold(key, false));
	}
	else if (words[0] == "wait" && float.TryParse(words.Last(), NumberStyles.Float, CultureInfo.InvariantCulture, out float waited))
	{
		Engine.Run(waited);
	}
	else
	{
		Console.WriteLine("commands: click NAME | hold KEYS SECONDS (keys: left, right, space, c; joined with +) | wait SECONDS | quit");
		continue;
	}
	Show();
}

static void Show()
{
	Console.WriteLine("== " + Application.loadedLevelName);
	foreach (Text text in Object.FindObjectsOfType<Text>())
	{
		Console.WriteLine("  text " + text.name + ": " + text.text);
	}
	foreach (Button button in Object.FindObjectsOfType<Button>())
	{
		Console.WriteLine("  button " + button.name + (button.interactable ? "" : " (locked)"));
	}
	Image[] images = Object.FindObjectsOfType<Image>();
	foreach (Image image in images.Where(i => i.sprite != null))
	{
		Console.WriteLine("  image " + image.name + ": " + image.sprite.name);
	}
	// FindObjectsOfType skips inactive objects, so only visible Life and Star images are counted.
	Image bar = images.FirstOrDefault(i => i.GetComponent<HelthBar>() != null);
	if (bar != null)
	{
		Console.WriteLine("  lives " + images.Count(i => i.name.StartsWith("Life")) + ", health " + bar.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
	}
	int stars = images.Count(i => i.name.StartsWith("Star"));
	if (stars > 0)
	{
		Console.WriteLine("  stars " + stars);
	}
	GameObject player = GameObject.FindGameObjectWithTag("Player");
	if (Application.loadedLevelName != "Main")
	{
		Console.WriteLine(player != null ? "  player at " + player.transform.position : "  the player is gone");
	}
}
