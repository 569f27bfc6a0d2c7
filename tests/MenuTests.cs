/*
 * Tests smaller menu widgets: the talent star manager, "not accessed" hints, queued info messages,
 * the detail-level switch and the music checkbox. Each test builds its components with Create or
 * Make, drives them with Click or host steps, and reads the results from triggers,
 * GlobalStatistics and PlayerPrefs.
 */
using UnityEngine;
using Xunit;
using Lod = JELevelOfDetailObject.LODLevels;
using Menu = JEGUINotAccessedInformation.Menu;
using Sys = JEInfoDisplayManager.TypeOfSystem;

public class MenuTests : EngineTest
{
	static JEGUITalent Talent(Globals.Talents talent)
	{
		var t = Create<JEGUITalent>();
		t.talent = talent;
		t.addStarButton = Create<ButtonClicked>();
		return t;
	}

	[Fact]
	public void TalentStarsCommitOnDoneAndReset()
	{
		GlobalStatistics.Stjarnor = 5;
		var m = Create<JEGUITalentResetManager>();
		m.resetTempButton = Create<ButtonClicked>();
		m.fullResetButton = Create<ButtonClicked>();
		m.doneButton = Create<ButtonClicked>();
		m.talentsAdded = Trig();
		m.tempTalentsReset = Trig();
		m.fullTalentReset = Trig();
		JEGUITalent damage = Talent(Globals.Talents.Damage), luck = Talent(Globals.Talents.Luck);
		Host.Step();
		Click(damage.addStarButton);
		Click(luck.addStarButton);
		Assert.Equal(2, GlobalStatistics.TotalAssignedStars);
		// Resetting before Done returns both temporary stars and sets the talent level back to 0.
		Click(m.resetTempButton);
		Assert.Equal(0, GlobalStatistics.TotalAssignedStars);
		Assert.Equal(0, damage.Level);
		Click(damage.addStarButton);
		Click(luck.addStarButton);
		Click(m.doneButton);
		// After Done the stars are committed, so a temporary reset no longer removes them.
		Click(m.resetTempButton);
		Assert.Equal(2, GlobalStatistics.TotalAssignedStars);
		Assert.Equal(1, GlobalStatistics.ValueOfTalent(Globals.Talents.Luck));
		// A full reset also removes committed stars.
		Click(m.fullResetButton);
		Assert.Equal(0, GlobalStatistics.TotalAssignedStars);
		Assert.Equal(0, GlobalStatistics.ValueOfTalent(Globals.Talents.Luck));
		Assert.True(On(m.talentsAdded) && On(m.tempTalentsReset) && On(m.fullTalentReset));
	}

	[Theory]
	[InlineData(Menu.Items, "selectItemSlot2", "Bait")]
	[InlineData(Menu.Skills, "selectSkillSlot0", "SlowMotion")]
	[InlineData(Menu.Talents, null, null)]
	public void NotAccessedFiresOnChange(Menu menu, string key, string value)
	{
		var hint = Make<JEGUINotAccessedInformation>(h =>
		{
			h.menu = menu;
			h.onNotUsed = Trig();
			h.onUsed = Trig();
		});
		Host.Step();
		// On the first step the hint fires onNotUsed once. The next step shows that it does not
		// fire again while nothing changes.
		Assert.True(On(hint.onNotUsed));
		hint.onNotUsed.ResetTrigger();
		Host.Step();
		Assert.False(On(hint.onNotUsed));
		// Talents count as used once a star is assigned. Items and skills count as used once a
		// slot is saved.
		if (key == null)
			GlobalStatistics.TotalAssignedStars = 1;
		else
			PlayerPrefs.SetString(key, value);
		Host.Step();
		Assert.True(On(hint.onUsed));
		hint.onUsed.ResetTrigger();
		Host.Step();
		// onUsed fires once on the change and does not repeat on later steps.
		Assert.False(On(hint.onUsed) || On(hint.onNotUsed));
	}

	static JEInfoDisplayMessage Message(Sys system)
	{
		return Make<JEInfoDisplayMessage>(m => { m.system = system; m.onDisplay = Trig(); });
	}

	[Fact]
	public void InfoQueuesShowOneMessageEach()
	{
		Create<JEInfoDisplayManager>();
		Host.Step();
		JEInfoDisplayMessage first = Message(Sys.InformationMessage), next = Message(Sys.InformationMessage);
		// Each system has its own queue: the high-score message shows right away even while an
		// information message is displayed.
		Assert.True(On(first.onDisplay) && On(Message(Sys.HighScore).onDisplay));
		Assert.False(On(next.onDisplay));
		// Hiding the shown message lets the next one in the same queue be displayed.
		first.gameObject.SetActive(false);
		Assert.True(On(next.onDisplay));
	}

	static JELevelOfDetailObject.LevelObjectOrTrigger Reaction(Lod level)
	{
		return new JELevelOfDetailObject.LevelObjectOrTrigger { lodLevel = level, triggerObject = new GameObject(), onTrigger = Trig() };
	}

	[Fact]
	public void DetailSettingSwitchesReactions()
	{
		var lod = Create<JELevelOfDetailObject>();
		JELevelOfDetailObject.LevelObjectOrTrigger high = Reaction(Lod.High), low = Reaction(Lod.Low);
		lod.reactions.AddRange(new[] { high, low });
		Host.Step();
		// Before any setting exists, the High reactions are active.
		Assert.True(high.triggerObject.activeSelf && On(high.onTrigger));
		Assert.False(low.triggerObject.activeSelf || On(low.onTrigger));
		var setting = Create<JELevelOfDetailSetting>();
		// Creating the setting switches to Low at once: the Low object is turned on and its
		// trigger fires, and the High object is turned off.
		Assert.True(low.triggerObject.activeSelf && On(low.onTrigger));
		Assert.False(high.triggerObject.activeSelf);
		Host.Step();
		// After one step, the setting object deactivates itself.
		Assert.False(setting.gameObject.activeSelf);
	}

	[Fact]
	public void MusicCheckboxTogglesAndRefades()
	{
		var fade = Make<JESoundClipFade>(f => f.audioSource = f.gameObject.AddComponent<AudioSource>());
		var box = Create<JEMusicCheckbox>();
		box.checkSprite = Create<UISprite>();
		Host.Step(1f);
		Click(box);
		// The first click mutes the music and hides the check mark. The second click restores 0.35
		// and shows it again.
		Assert.Equal(0f, NGUITools.musicVolume);
		Assert.False(box.checkSprite.enabled);
		Click(box);
		Assert.Equal(0.35f, NGUITools.musicVolume);
		Assert.True(box.checkSprite.enabled);
		Host.Step(1f);
		// One second after the volume is restored, the fading source is at 0.175, half of 0.35.
		Assert.Equal(0.175f, fade.audioSource.volume, 3);
	}
}
