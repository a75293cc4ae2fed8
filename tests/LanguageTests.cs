/*
 * Loads the main game scene and checks the shipped texts: English by default and the switch to
 * Polski through getLanguage. It also checks that both XML files hold the same keys and cover
 * every name that the research, event and assembly data use.
 */
using System.Linq;
using System.Xml.Linq;
using Host;
using UnityEngine;
using Xunit;

public class LanguageTests
{
	[Fact]
	public void TheShippedTextsLoadAndSwitchToTheSecondLanguage()
	{
		Session game = Play.Start("main_game");
		game.Do("wait 0.2");
		Assert.True(Language.instance.loadingIsDone);
		Assert.Equal("English", Language.instance.choosenLanguage);
		Assert.Equal("JUL", Language.getText("JUL"));
		Assert.Equal("Airport", Language.getText("AIRPORT"));
		var researches = Language.instance.researches;

		Language.instance.StartCoroutine(Language.instance.getLanguage("Polski"));
		game.Do("wait 0.1");
		Assert.Equal("Polski", Language.instance.choosenLanguage);
		// Switching changes the texts but keeps the same researches list object.
		Assert.Equal("LIP", Language.getText("JUL"));
		Assert.Same(researches, Language.instance.researches);
		Assert.True(Language.instance.conferenceTopics.Count >= 11);
	}

	[Fact]
	public void BothLanguagesHoldEveryKeyTheDataNames()
	{
		Play.Start("main_game").Do("wait 0.2");
		string[] keys(string language) => XDocument.Load(Application.dataPath + "/Data/" + language + ".xml")
			.Root.Elements("text").Select(e => (string)e.Attribute("key")).OrderBy(k => k).ToArray();
		string[] english = keys("English");
		Assert.Equal(english, keys("Polski"));
		// Answers with empty text are left out; every other name must be an English key.
		var named = Language.instance.researches.SelectMany(r => new[] { r.name, r.name + "_DESCRIPTION" })
			.Concat(Language.instance.eventTable.SelectMany(e => new[] { e.title, e.text }))
			.Concat(Language.instance.eventTable.SelectMany(e => e.answers).Where(a => a.text != "").Select(a => a.text))
			.Concat(Language.instance.assemblyObjects.Select(o => o.name));
		Assert.Empty(named.Except(english));
	}
}
