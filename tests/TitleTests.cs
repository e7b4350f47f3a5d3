/*
 * Checks the title and choice scenes through the Play base. It covers the saved best score and
 * mode read at start, and the settings popup, which blocks the difficulty buttons until saved. It
 * also covers the round values a difficulty puts in TitleDirector's statics, the link and quit
 * buttons, and CustomInAppPurchase's calls through AndroidJavaObject. Reloading TitleScene stands
 * for a fresh start: prefs persist on disk, while statics are reset by hand where a test needs it.
 */
using System.Collections.Generic;
using GoogleMobileAds.Android;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class TitleTests : Play {
	[Fact]
	public void TitleStartShowsTheSavedBestScoreAndOpensTheSettings(){
		Assert.Equal("0", Text("BestScore"));
		Assert.NotNull(GameObject.Find("Bg_setting"));

		PlayerPrefs.SetInt("best_score", 250);
		Engine.Load("TitleScene");
		Assert.Equal("250", Text("BestScore"));
	}

	[Fact]
	public void SettingsStoreTheModeThatTheNextStartLoads(){
		Tap("btn_check2");
		// btn_check2 moves the check mark to y = 0.06; btn_check1 moves it to 0.87.
		Assert.Equal(0.06f, GameObject.Find("check").transform.position.y);
		Tap("btn_save");
		Assert.Equal(1, PlayerPrefs.GetInt("game_mode"));
		Assert.Null(GameObject.Find("Bg_setting"));

		Tap("btn_setting");
		Assert.NotNull(GameObject.Find("Bg_setting"));
		Tap("btn_check1");
		Assert.Equal(0.87f, GameObject.Find("check").transform.position.y);

		// The next start: the popup unsaved, the statics fresh.
		TitleDirector.gm = TitleDirector.game_mode.ARCADE;
		Engine.Load("TitleScene");
		Assert.Equal(TitleDirector.game_mode.LEARNING, TitleDirector.gm);
		Assert.Equal(0.06f, GameObject.Find("check").transform.position.y);
	}

	[Fact]
	public void DifficultyIsIgnoredUnderThePopupThenSetsTheRound(){
		// With the settings popup still open, the difficulty tap leaves the scene unchanged.
		Tap("btn3");
		Assert.Equal("TitleScene", Engine.Scene);

		Tap("btn_save");
		Tap("btn3");
		Assert.Equal("ChoiceScene", Engine.Scene);
		Assert.Equal(20, TitleDirector.card_size);
		Assert.Equal(60f, TitleDirector.time);
		Assert.Equal(28f, TitleDirector.change_time);
		Assert.Equal("GameScene_Hard", TitleDirector.load_scene);
	}

	[Fact]
	public void TitleLinksOpenAndQuitEnds(){
		Tap("btn_save");
		Tap("privacy policy");
		Tap("feed back");
		Assert.Contains("open: https://privacy.example/policy", output.ToString());
		Assert.Contains("open: https://play.google.com/store/apps/details?id=com.Company.MemoryCard", output.ToString());
		Assert.False(Engine.Quit);

		Tap("btn_quit");
		Assert.True(Engine.Quit);
		Engine.Quit = false;
		// Back on the title also quits.
		Engine.Back();
		Assert.True(Engine.Quit);
	}

	[Fact]
	public void CategoryShowsTheBestScoreAndOpensTheChosenBoard(){
		PlayerPrefs.SetInt("best_score", 70);
		Engine.Load("TitleScene");
		Tap("btn_save");
		Tap("btn1");
		Assert.Equal("70", Text("BestScore"));

		Tap("feed back");
		Assert.Contains("open: https://play.google.com/store/apps/details?id=com.Company.MemoryCard", output.ToString());
		// Back on the choice scene quits as well, and the scene stays loaded for the next tap.
		Engine.Back();
		Assert.True(Engine.Quit);

		Tap("Vehicles");
		Assert.Equal("GameScene", Engine.Scene);
		Assert.Contains("Fire Truck", ChoiceDirector.items);
	}

	// The Java purchase object that the ad plugin hands in.
	public class Purchase {
		public static List<int> resolutions = new List<int>();
		string product;

		public Purchase(string product){ this.product = product; }
		public string getProductId(){ return product; }
		public void recordResolution(int resolution){ resolutions.Add(resolution); }
	}

	[Fact]
	public void InAppPurchaseReadsTheProductAndRecordsTheResolution(){
		CustomInAppPurchase purchase = new CustomInAppPurchase(new AndroidJavaObject("TitleTests+Purchase", "coins_100"));
		Assert.Equal("coins_100", purchase.ProductId);
		purchase.RecordResolution(PurchaseResolutionType.Cancelled);
		// The resolution arrives as the enum's integer value, 2 for Cancelled.
		Assert.Equal(new List<int>{(int)PurchaseResolutionType.Cancelled}, Purchase.resolutions);
	}
}
