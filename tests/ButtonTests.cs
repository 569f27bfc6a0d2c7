using UnityEngine;
using Xunit;

public class ButtonTests : EngineTest
{
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void ClickAlternatesOnClickAndOnSecondClick(bool doReset)
	{
		var b = Create<ButtonClicked>();
		b.doReset = doReset;
		b.onClick = Trig();
		b.onSecondClick = Trig();
		// With doReset both triggers start on. The first click must then leave onClick off and
		// onSecondClick on, and the second click turns onSecondClick off.
		if (doReset)
		{
			b.onClick.OnTrigger(true);
			b.onSecondClick.OnTrigger(true);
		}
		Click(b);
		Assert.Equal(!doReset, On(b.onClick));
		Assert.Equal(doReset, On(b.onSecondClick));
		Click(b);
		Assert.Equal(!doReset, On(b.onSecondClick));
	}

	[Fact]
	public void GroupBlocksClicksForItsFrames()
	{
		ButtonClicked a = Create<ButtonClicked>(), b = Create<ButtonClicked>();
		a.groupOwner = b.groupOwner = Create<ButtonClickedGroup>();
		Click(a);
		// Two frames after a's click the shared group still blocks b. One more frame releases it.
		Host.Steps(2);
		Click(b);
		Assert.True(a.isClicked);
		Assert.False(b.isClicked);
		Host.Step();
		Click(b);
		Assert.True(b.isClicked);
	}

	[Fact]
	public void PressAndReleaseFireTheirTriggers()
	{
		var b = Create<ButtonClicked>();
		b.onPress = Trig();
		b.onRelease = Trig();
		UICamera.currentTouch = new UICamera.MouseOrTouch { pos = new Vector2(3, 4), delta = new Vector2(4, 2) };
		b.SendMessage("OnPress", true);
		Assert.True(b.isPushed && On(b.onPress));
		Host.Step();
		// currentTouchPos is expected to be pos plus delta: (3, 4) + (4, 2) = (7, 6).
		Assert.Equal(new Vector2(7, 6), b.currentTouchPos);
		b.SendMessage("OnPress", false);
		// The release trigger fires one frame after OnPress(false), not at once.
		Assert.False(On(b.onRelease));
		Host.Step();
		Assert.True(On(b.onRelease));
	}

	[Fact]
	public void ResettingButtonWithoutPressOrReleaseTriggerReportsPressAndRelease()
	{
		var b = Create<ButtonClicked>();
		b.doReset = true;
		var reported = new System.Collections.Generic.List<bool>();
		b.OnInternalClick += (sender, pressed) => reported.Add(pressed);
		// No press or release triggers are set. Both events must still be reported, in order,
		// without an exception in the log.
		UICamera.currentTouch = new UICamera.MouseOrTouch();
		b.SendMessage("OnPress", true);
		b.SendMessage("OnPress", false);
		Host.Step();
		Assert.Equal(new[] { true, false }, reported);
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("Exception"));
	}

	[Fact]
	public void EscapeAndClickKeyClickButtons()
	{
		// The activation list is static and outlives each test, so it is cleared first.
		ButtonClicked.buttonActivationList.Clear();
		var first = Make<ButtonClicked>(b => b.reactOnBackButton = true);
		var last = Make<ButtonClicked>(b => b.reactOnBackButton = true);
		var keyed = Create<ButtonClicked>();
		keyed.clickTrigger = KeyCode.Space;
		Host.Step();
		Host.SetKey(KeyCode.Escape, true);
		Host.SetKey(KeyCode.Space, true);
		Host.Step();
		// With two back-button buttons active, Escape clicks only the last one. Space held in the
		// same frame must not click keyed yet.
		Assert.True(last.isClicked);
		Assert.False(first.isClicked || keyed.isClicked);
		last.gameObject.SetActive(false);
		Host.SetKey(KeyCode.Escape, false);
		Host.SetKey(KeyCode.Space, false);
		Host.Step();
		// keyed is expected to click once Space is released.
		Assert.True(keyed.isClicked);
		Host.SetKey(KeyCode.Escape, true);
		Host.Step();
		// With last deactivated, Escape falls through to first.
		Assert.True(first.isClicked);
	}

	[Fact]
	public void RecordAndBackButtonsWalkTheHistory()
	{
		ButtonClicked.buttonActivationList.Clear();
		JERecordButton a = Create<JERecordButton>(), b = Create<JERecordButton>();
		a.onClick = Trig();
		b.onClick = Trig();
		a.OnlyBackIfLastRecorded = true;
		int handled = 0;
		a.OnFullButtonClick += (s, c) => handled++;
		Make<ButtonClicked>(x => x.reactOnBackButton = true).gameObject.AddComponent<JEBackButton>();
		Click(a);
		Click(b);
		Assert.False(On(a.onClick));
		Assert.True(On(b.onClick));
		Host.Step();
		Host.SetKey(KeyCode.Escape, true);
		Host.Step();
		// Escape through JEBackButton turns b's trigger off and a's back on.
		Assert.True(On(a.onClick));
		Assert.False(On(b.onClick));
		Click(a);
		Assert.False(On(a.onClick));
		// After going back, a click on a turns its trigger off, and OnFullButtonClick must not
		// fire.
		Assert.Equal(0, handled);
	}

	[Theory]
	[InlineData(100, 0, true)]
	[InlineData(99, 99, false)]
	public void BuyNeedsTheCost(int coins, int left, bool bought)
	{
		// The two cases imply a price of 100: 100 coins buy and leave 0, while 99 coins fail and
		// stay 99.
		GlobalStatistics.AllaMynt = coins;
		var buy = Create<JEDrawMoneyOnClick>();
		buy.buyButton = Create<ButtonClicked>();
		buy.success = Trig();
		buy.failed = Trig();
		Host.Step();
		Click(buy.buyButton);
		Assert.Equal(left, GlobalStatistics.AllaMynt);
		Assert.Equal(bought, On(buy.success));
		Assert.Equal(!bought, On(buy.failed));
	}

	[Fact]
	public void CutSceneCompletesOnItsButton()
	{
		var cut = Create<JECutSceneByButtonClick>();
		cut.onStart = Trig();
		cut.onComplete = Trig();
		cut.reactOn = Create<ButtonClicked>();
		Host.Step();
		Assert.True(On(cut.onStart));
		Assert.False(On(cut.onComplete));
		Click(cut.reactOn);
		Host.Step();
		Assert.True(On(cut.onComplete));
		// Once reset, the complete trigger must stay off on later frames.
		cut.onComplete.ResetTrigger();
		Host.Step();
		Assert.False(On(cut.onComplete));
	}

	[Fact]
	public void RunnerSpeedsUpJumpsLandsAndJumpsAgain()
	{
		var ground = Create<BoxCollider>("Ground");
		ground.size = new Vector3(1000f, 1f, 1000f);
		ground.transform.position = new Vector3(0f, 1.5f, 0f);
		Globals.RegisterTerrain(ground.gameObject);
		var run = Create<JERunningManController>();
		run.runningMan = run.gameObject;
		run.gameObject.AddComponent<Animation>().AddClip(run.runClip = new AnimationClip { name = "run" }, "run");
		run.gameObject.AddComponent<BoxCollider>().size = new Vector3(1f, 3f, 1f);
		run.body = run.gameObject.AddComponent<Rigidbody>();
		run.buttonJump = Create<ButtonClicked>();
		run.startSpeed = 0.1f;
		run.speedIncrease = 3f;
		run.topSpeed = 0.4f;
		run.jumpForce = 5f;
		Host.Step();
		// Ground top is 1.5 + 1 / 2 = 2.0, and the runner's 3-high collider rests with its center
		// at 2.0 + 3 / 2 = 3.5.
		Assert.Equal(3.5f, run.transform.position.y);
		// Each of two jumps must rise above 4.5 and be back at 3.5 within 60 frames, never dipping
		// below it.
		for (int jump = 0; jump < 2; jump++)
		{
			Click(run.buttonJump);
			float top = 0f;
			for (int frame = 0; frame < 60; frame++, top = Mathf.Max(top, run.transform.position.y))
			{
				Host.Step();
				Assert.True(run.transform.position.y >= 3.5f);
			}
			Assert.True(top > 4.5f);
			Assert.Equal(3.5f, run.transform.position.y);
		}
		Assert.Equal(0.2f, run.GetComponent<Animation>()["run"].speed, 4);
	}
}
