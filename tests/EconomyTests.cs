using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class EconomyTests : EngineTest
{
	[Fact]
	public void ManagerAddsChecksAndDeductsPositiveAmountsAndTheGuiDrawsThem()
	{
		EconomyManager manager = Create<EconomyManager>();
		// Negative and zero amounts are refused by Add, Afford and Deduct alike.
		Assert.False(EconomyManager.Add(2, -1) || EconomyManager.Afford(2, 0) || EconomyManager.Deduct(2, -1));
		Assert.True(EconomyManager.Add(2, 5) && EconomyManager.Afford(2, 5));
		Assert.False(EconomyManager.Afford(2, 6) || EconomyManager.Deduct(2, 6));
		Assert.True(EconomyManager.Deduct(0, 40));
		// From starting amounts 100, 1, 0: +5 to resource 2 and −40 from resource 0 give 60, 1, 5.
		Assert.Equal(new[] { 60, 1, 5 }, manager.resourceAmount);
		EconomyGUI gui = Create<EconomyGUI>();
		for (int i = 0; i < 3; i++)
		{
			gui.textSpaceBetween.Add(40);
			gui.resourceTextureSize.Add(new Vector2(16, 16));
			gui.resourceTextures.Add(new Texture());
		}
		Host.Step();
		Assert.Equal(new[] { "60", "1", "5" }, Host.Drawn.Where(d => d.kind == "Label").Select(d => d.text));
	}

	[Fact]
	public void IncomePopUpRunsItsStagesThenCreditsItsAmountsEachCycle()
	{
		Camera cam = Create<Camera>();
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 0, -10);
		EconomyManager manager = Create<EconomyManager>();
		EconomyIncome income = Create<EconomyIncome>();
		income.amounts = new[] { 1, 2, 3 };
		income.fadeTimeAmount = new List<Vector2> { new Vector2(1, 0.5f), new Vector2(0.5f, 0.5f) };
		income.sizeScales = new List<Vector2> { Vector2.one, Vector2.one };
		income.offsets = new List<Vector3> { Vector3.zero, Vector3.zero };
		income.text = "+1";
		income.continuous = true;
		var alphas = new List<float>();
		for (int i = 0; i < 5; i++)
		{
			Host.Step(0.25f);
			alphas.Add(Host.Drawn.Single(d => d.kind == "Label").color.a);
		}
		// The alpha rises over the first stage and falls over the second.
		Assert.Equal(new[] { 0, 0.5f, 1, 0.75f, 0.5f }, alphas);
		Assert.Equal(new[] { 100, 1, 0 }, manager.resourceAmount);
		Host.Step(0.25f);
		// Each cycle credits 1, 2, 3: from 100, 1, 0 to 101, 3, 3, then 102, 5, 6.
		Assert.Equal(new[] { 101, 3, 3 }, manager.resourceAmount);
		Host.Steps(6, 0.25f);
		Assert.Equal(new[] { 102, 5, 6 }, manager.resourceAmount);
	}
}
