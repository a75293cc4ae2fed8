/*
 * Drives the loading scene's menu by clicks. It checks the options panel labels and the quality
 * and audio settings they apply, that they are restored from PlayerPrefs on a second start that
 * keeps them, and the credits text. Each option steps through a fixed cycle on every click.
 */
using Host;
using UnityEngine;
using Xunit;

public class MenuTests
{
	static string Label(string row)
	{
		// Each row's label is named label_ followed by the row name.
		return Session.Find("optionsPausePanel/" + row + "/label_" + row).GetComponent<UILabel>().text;
	}

	[Fact]
	public void OptionsAreAppliedSavedAndRestoredAtTheNextStartAndTheCreditsLeadBack()
	{
		Session menu = Play.Start("loading");
		Assert.Contains("shown: UI Root/changelog", menu.Do("wait 3"));
		menu.Do("click Close");
		menu.Do("click Settings");
		// From the defaults this sets resolution one step on, fullscreen off, antialiasing three
		// steps to HIGH, textures two steps to LOW, sound off and the language to Polski.
		foreach (string press in new[] { "Resolution", "Fullscreen", "Antialiasing", "Antialiasing", "Antialiasing", "TexturesQuality", "TexturesQuality", "Sound", "Language" })
			menu.Do("click " + press);
		menu.Do("click Apply");
		menu.Do("click Credits");
		string back = menu.Do("click Back");
		Assert.Contains("shown: UI Root/Menu/pauseWindow", back);
		Assert.Contains("hidden: UI Root/Menu/creditsPanel", back);
		// HIGH antialiasing applies 8, and LOW textures apply a limit of 2.
		Assert.Equal(8, QualitySettings.antiAliasing);
		Assert.Equal(2, QualitySettings.masterTextureLimit);
		Assert.False(Camera.main.GetComponent<AudioListener>().enabled);
		menu.Do("wait 1");
		Assert.Equal("Polski", Language.instance.choosenLanguage);

		// keepPrefs reuses the same prefs folder, so the saved options load and the changelog is
		// not shown again.
		Session again = Play.Start("loading", keepPrefs: true);
		Assert.Equal(8, QualitySettings.antiAliasing);
		Assert.DoesNotContain("changelog", again.Do("wait 3"));
		again.Do("click Settings");
		Assert.Equal("Polski", Label("language"));
		Assert.Equal("1600x900", Label("resolution"));
		Assert.Equal(Language.getText("OFF"), Label("fullscreen"));
		Assert.Equal(Language.getText("HIGH"), Label("antialiasing"));
		Assert.Equal(Language.getText("LOW"), Label("texturesquality"));
		Assert.Equal(Language.getText("OFF"), Label("sound"));
	}

	[Fact]
	public void EachSettingCyclesAndAnUnknownTextGivesError()
	{
		Session menu = Play.Start("loading");
		menu.Do("click Settings");
		foreach (string expected in new[] { "LOW", "MEDIUM", "HIGH", "OFF" })
		{
			menu.Do("click Antialiasing");
			Assert.Equal(Language.getText(expected), Label("antialiasing"));
		}
		foreach (string expected in new[] { "VERY_LOW", "LOW", "MEDIUM", "HIGH" })
		{
			menu.Do("click TexturesQuality");
			Assert.Equal(Language.getText(expected), Label("texturesquality"));
		}
		menu.Do("click Fullscreen");
		Assert.Equal(Language.getText("OFF"), Label("fullscreen"));
		menu.Do("click Language");
		menu.Do("click Language");
		Assert.Equal("English", Label("language"));

		// Text that is none of the known values makes the next click show error.
		Session.Find("optionsPausePanel/fullscreen/label_fullscreen").GetComponent<UILabel>().text = "maybe";
		menu.Do("click Fullscreen");
		Assert.Equal("error", Label("fullscreen"));

		// A screen that lists one size at two refresh rates.
		Resolution[] device = Screen.resolutions;
		Screen.resolutions = new[] { new Resolution { width = 1280, height = 720 }, new Resolution { width = 1280, height = 720 }, new Resolution { width = 1600, height = 900 } };
		try
		{
			menu = Play.Start("loading");
			menu.Do("click Settings");
			// Each listed 1280x720 entry is a step of its own, so that size comes twice in a row
			// after the list wraps.
			foreach (string expected in new[] { "1280x720", "1600x900", "1280x720", "1280x720", "1600x900" })
			{
				menu.Do("click Resolution");
				Assert.Equal(expected, Label("resolution"));
			}
		}
		finally { Screen.resolutions = device; }
	}

	[Fact]
	public void TheCreditsPutTheBackersSortedAtTheEnd()
	{
		Play.Start("loading");
		string[] lines = Session.Find("creditsPanel/credits", false).GetComponent<UILabel>().text.Trim().Split('\n');
		// The backers come last, sorted, after a Backers line.
		Assert.Equal(new[] { "Anna Bell", "Marek Dab", "Tom Reed" }, lines[^3..]);
		Assert.Equal("Backers", lines[^4]);

		getCredits credits = Session.Find("creditsPanel/credits", false).GetComponent<getCredits>();
		credits.CreditsFile = new TextAsset("<?xml version=\"1.0\"?><credits LgColor=\"1, 0.5, 0\"><backer>Zoe</backer><line>Team</line><backer>Al</backer><line>Jan</line></credits>");
		// NewCredits rebuilds the label from the given file: the line entries first in file order,
		// then the backers sorted.
		Kit.ContextMenu(credits, "NewCredits");
		Assert.Equal(new[] { "Team", "Jan", "Al", "Zoe" }, credits.GetComponent<UILabel>().text.Trim().Split('\n'));
	}
}
