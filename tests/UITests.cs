/*
 * Tests UI and audio helpers: sound clips and the sound checkbox, alpha and position tweens,
 * grouped tweens, click blocking, timeouts, banner displacement and building parts. Tweens and
 * timers are driven by fixed Host steps, so the expected values follow from elapsed time.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class UITests : EngineTest
{
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void SoundClipPlaysAtTheSoundVolumeAndDeactivatesWhenItEnds(bool ownSource)
	{
		NGUITools.soundVolume = 0.5f;
		JESoundClip sound = Create<JESoundClip>();
		// 4410 samples at 44100 Hz make a 0.1 s clip: still active at 0.05 s, deactivated by 0.15
		// s.
		sound.clip = AudioClip.Create("Shot", 4410, 1, 44100, false);
		// The clip is tested both with a source the test attaches and with one the component
		// supplies itself.
		if (ownSource) (sound.audioSource = sound.gameObject.AddComponent<AudioSource>()).clip = sound.clip;
		sound.disableOnComplete = true;
		sound.PlayClip();
		Assert.Equal(0.5f, sound.audioSource.volume);
		Host.Step(0.05f);
		Assert.True(sound.gameObject.activeSelf);
		Host.Steps(2, 0.05f);
		Assert.False(sound.gameObject.activeSelf);
	}

	[Fact]
	public void SoundCheckboxTogglesTheSoundVolumeAndTheCheck()
	{
		// Sound starts at 0, so the check is hidden. One click sets the volume to the 0.7 enable
		// level and shows the check; a second click returns it to 0.
		NGUITools.soundVolume = 0f;
		JESoundCheckbox box = Create<JESoundCheckbox>();
		box.checkSprite = Create<UISprite>("Check", box.transform);
		box.soundLevelOnEnable = 0.7f;
		Host.Step();
		Assert.False(box.checkSprite.enabled);
		box.SendMessage("OnClick");
		Host.Step();
		Assert.True(box.checkSprite.enabled);
		Assert.Equal(0.7f, NGUITools.soundVolume);
		box.SendMessage("OnClick");
		Host.Step();
		Assert.False(box.checkSprite.enabled);
		Assert.Equal(0f, NGUITools.soundVolume);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void AllAlphaFadesThePanelOrEveryChildWidget(bool withPanel)
	{
		var go = new GameObject("Fade");
		// With a panel only the panel's alpha fades and the widgets stay at 1. Without one, every
		// child widget, including the inactive label, fades to 0.
		UIPanel panel = withPanel ? go.AddComponent<UIPanel>() : null;
		UIWidget widget = Create<UIWidget>("Widget", go.transform);
		UILabel hidden = Create<UILabel>("Hidden", go.transform);
		hidden.gameObject.SetActive(false);
		JETweenAllAlpha tween = go.AddComponent<JETweenAllAlpha>();
		tween.to = 0f;
		Host.Step(0.1f);
		Assert.InRange(tween.alpha, 0.5f, 0.95f);
		Host.Steps(20, 0.1f);
		Assert.Equal(withPanel ? 1f : 0f, widget.alpha);
		Assert.Equal(withPanel ? 1f : 0f, hidden.alpha);
		if (withPanel) Assert.Equal(0f, panel.alpha);
	}

	[Fact]
	public void BeginFadesTheChildWidgetsAndMovesRelatively()
	{
		var go = new GameObject("Menu");
		go.transform.localPosition = new Vector3(20f, 5f, 0f);
		UIWidget widget = Create<UIWidget>("Widget", go.transform);
		// Both Begin calls return their tween. Over 1 s the alpha fades to 0 and the menu moves
		// from its current (20, 5, 0) to (100, 5, 0). At 0.2 s both are partway.
		Assert.IsType<JETweenAllAlpha>(JETweenAllAlpha.Begin(go, 1f, 0f));
		Assert.IsType<JETweenRelativePosition>(JETweenRelativePosition.Begin(go, 1f, new Vector3(100f, 5f, 0f)));
		Host.Step(0.2f);
		Assert.InRange(widget.alpha, 0.3f, 0.8f);
		Assert.InRange(go.transform.localPosition.x, 30f, 90f);
		Host.Steps(10, 0.1f);
		Assert.Equal(0f, widget.alpha);
		Assert.True(go.transform.localPosition == new Vector3(100f, 5f, 0f));
	}

	[Fact]
	public void RelativePositionMovesBetweenItsPoints()
	{
		JETweenRelativePosition tween = Create<JETweenRelativePosition>();
		tween.rFrom = new Vector3(20f, 5f, 0f);
		tween.rTo = new Vector3(100f, 5f, 0f);
		Host.Step(0.1f);
		// The position is exactly the lerp from rFrom to rTo at the current tween factor.
		Assert.True(tween.transform.localPosition == Vector3.Lerp(tween.rFrom, tween.rTo, tween.tweenFactor));
		Assert.InRange(tween.transform.localPosition.x, 21f, 99f);
		Host.Steps(20, 0.1f);
		Assert.True(tween.transform.localPosition == tween.rTo);
	}

	[Fact]
	public void GroupTweenControlResetsItsChildTweensHidesAndRunsThemByAddTime()
	{
		JEUIGroupTweenControl group = Create<JEUIGroupTweenControl>();
		JETweenRelativePosition tween = Create<JETweenRelativePosition>("Child", group.transform);
		tween.rTo = new Vector3(100f, 0f, 0f);
		tween.transform.localPosition = new Vector3(50f, 0f, 0f);
		// The first frame hides the group, disables the child tween and resets it to x = 0.
		Host.Step();
		Assert.False(group.gameObject.activeSelf || tween.enabled);
		Assert.Equal(0f, tween.transform.localPosition.x);
		// With time added and a 0.25 s frame, UpdateTweens puts the child at x = 25, a quarter of
		// the way to rTo at 100. Removing the time brings it back to 0.
		group.AddTime(1f);
		Host.Step(0.25f);
		group.UpdateTweens();
		Assert.True(group.gameObject.activeSelf);
		Assert.Equal(25f, tween.transform.localPosition.x);
		group.AddTime(-1f);
		group.UpdateTweens();
		Assert.Equal(0f, tween.transform.localPosition.x);
	}

	[Fact]
	public void ClickedGroupAllowsOneClickThenBlocksForItsFrames()
	{
		ButtonClickedGroup group = Create<ButtonClickedGroup>();
		// With 3 blocked frames, the first call is allowed, the next three are refused, and the
		// fifth is allowed again.
		group.blockedFrames = 3;
		var allowed = new List<bool>();
		for (int frame = 0; frame < 5; frame++)
		{
			allowed.Add(group.AllowClick());
			Host.Step();
		}
		Assert.Equal(new[] { true, false, false, false, true }, allowed);
	}

	[Fact]
	public void OnTimeOutDeactivatesItsTargetEveryTimeout()
	{
		OnTimeOut timeOut = Create<OnTimeOut>();
		GameObject target = timeOut.deactivate = new GameObject("Target");
		// The target is switched off on the fourth 0.25 s frame, and again after it is re-enabled.
		for (int round = 0; round < 2; round++)
		{
			target.SetActive(true);
			Host.Steps(3, 0.25f);
			Assert.True(target.activeSelf);
			Host.Step(0.25f);
			Assert.False(target.activeSelf);
		}
	}

	[Theory]
	[InlineData(true, 10f, 4)]
	[InlineData(false, 90f, 4)]
	[InlineData(true, 10f, 40)]
	public void AdDisplacementMovesUpWhileTheBannerIsUp(bool revert, float endY, int upSteps)
	{
		// The linear curve moves the item up by the amount of 80, from y = 10 to 90, while the
		// banner is up. After the banner is disabled, reverting returns it to 10; otherwise it
		// stays at 90. Forty frames up show it holds at the top.
		JEIADDisplacement shift = Create<JEIADDisplacement>();
		shift.movementCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
		shift.amount = 80f;
		shift.revertPositionOnFailedAd = revert;
		var item = new GameObject("Item");
		item.transform.localPosition = new Vector3(5f, 10f, 0f);
		shift.move.Add(item);
		AdMobPluginDemoScript.CreateAd();
		Host.Steps(2, 0.5f);
		Assert.InRange(item.transform.localPosition.y, 11f, 89f);
		Host.Steps(upSteps, 0.5f);
		Assert.Equal(new Vector3(5f, 90f, 0f), item.transform.localPosition);
		AdMobPluginDemoScript.DisableAd();
		Host.Steps(8, 0.5f);
		Assert.Equal(new Vector3(5f, endY, 0f), item.transform.localPosition);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void BuildingPartShowsIntactPartsOnlyWhileAlive(bool alive)
	{
		BuildingPart part = Create<BuildingPart>();
		GameObject whole = new GameObject("Whole"), ruin = new GameObject("Ruin");
		whole.SetActive(!alive);
		ruin.SetActive(alive);
		// The null in the intact list is passed through SetBuildingStatus with the other entries.
		part.intact = new List<GameObject> { null, whole };
		part.destroyed = new List<GameObject> { ruin };
		part.SetBuildingStatus(alive);
		Assert.Equal(alive, whole.activeSelf);
		Assert.Equal(!alive, ruin.activeSelf);
	}
}
