/*
 * Checks the stage select screen, which reads unlock and clear flags from PlayerPrefs, and the
 * Result scene's fade, tweens, review link and single return home.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

public class SelectAndResultTests
{
	private readonly Host host = new Host();

	public SelectAndResultTests() => host.StartClean();

	private void OpenSelect() => host.Execute("call Home.StageSelect");

	/// <summary>
	/// A stage counts as touchable when its Collider2D is enabled.
	/// </summary>
	private bool Touchable(string stage) => host.Find(stage).GetComponent<Collider2D>().enabled;

	[Fact]
	public void FirstVisitUnlocksStage1AndAsksForTheStageSelectAd()
	{
		OpenSelect();
		Assert.Equal(1, PlayerPrefs.GetInt("ステージ1_解放"));
		Assert.True(Touchable("Stage01"));
		Assert.False(host.Find("Stage01Gray").activeSelf);
		Assert.False(Touchable("Stage02"));
		Assert.True(host.Find("Stage02Gray").activeSelf);
		Assert.False(CameraFade.IsActive);
		Assert.Equal(new[] { "StageSelect" }, host.Get<AdInterstitial>().Requests);
	}

	[Fact]
	public void OnlyTheValue1UnlocksOrMarksCleared()
	{
		PlayerPrefs.SetInt("ステージ3_解放", 1);
		PlayerPrefs.SetInt("ステージ3_クリア", 1);
		// Stage 4 is given the value 2 to show that any value other than 1 leaves a stage locked
		// and not cleared.
		PlayerPrefs.SetInt("ステージ4_解放", 2);
		PlayerPrefs.SetInt("ステージ4_クリア", 2);
		OpenSelect();
		Assert.True(Touchable("Stage03"));
		Assert.True(host.Find("Stage03Clear").activeSelf);
		Assert.False(Touchable("Stage04"));
		Assert.False(host.Find("Stage04Clear").activeSelf);
	}

	[Fact]
	public void TappingAnUnlockedStageStopsTheOthersAndLoadsIt()
	{
		PlayerPrefs.SetInt("ステージ2_解放", 1);
		OpenSelect();
		host.Call("UISceneLevel.OnScene", "Stage02");
		// The first tap turns off the other stages' colliders, so the later tap on Stage01 is
		// ignored and Stage02 is the scene that loads.
		Assert.False(Touchable("Stage01"));
		host.Call("UISceneLevel.OnScene", "Stage01");
		host.Settle();
		Assert.Equal("Stage02", World.LoadedScenes.First());
	}

	[Fact]
	public void ALockedStageTakesNoTouch()
	{
		OpenSelect();
		host.Execute("call UISceneLevel.OnScene Stage05");
		Assert.Equal(new[] { "Select" }, World.LoadedScenes);
	}

	[Fact]
	public void HomeButtonLoadsHome()
	{
		OpenSelect();
		host.Execute("call UIStageSelect.OnHome");
		Assert.Equal(new[] { "Home" }, World.LoadedScenes);
	}

	[Fact]
	public void ResultFadesInAndPlaysBothParts()
	{
		host.Execute("load Result");
		// One second covers the fade-in and both alpha tweens, which end at 1 and then switch
		// themselves off.
		host.Wait(1f);
		Assert.Equal(0f, CameraFade.Alpha);
		foreach (string part in new[] { "ResultPanel", "ResultUI" })
		{
			var tween = host.Get<TweenAlpha>(part);
			Assert.Equal(1f, tween.value);
			Assert.False(tween.enabled);
		}
	}

	[Fact]
	public void ReviewOpensTheStoredUrlAndBackGoesHomeOnce()
	{
		PlayerPrefs.SetString("reviewurl", "https://review.example/app");
		host.Execute("load Result");
		host.Execute("call Result.OnReview");
		Assert.Equal(new[] { "https://review.example/app" }, Application.OpenedURLs);

		host.Call("Result.OnReviewCancel");
		// Two cancels in a row must load Home only once; Assert.Single on the objects named Home
		// rules out a second copy.
		host.Call("Result.OnReviewCancel");
		host.Settle();
		Assert.Equal(new[] { "Home" }, World.LoadedScenes);
		Assert.Single(World.Objects, g => g.name == "Home");
	}
}
