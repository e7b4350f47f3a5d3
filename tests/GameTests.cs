/*
 * Plays whole games through the Play base. Each test picks a mode, difficulty and category by
 * tapping, then drives frames with Tap and Engine.Wait. It checks card sprites, texts,
 * TitleDirector's statics and the printed output. Timing matters: each Tap is one 0.1 s frame, and
 * the waits are set against the card clips' event times in Scenes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : Play {
	[Fact]
	public void BoardDealsPairsOfTheCategoryAndShowsTheArcadeTexts(){
		StartGame("btn_check1", "btn2", "Fruits");
		Assert.Equal("GameScene_Normal", Engine.Scene);
		HashSet<string> items = new HashSet<string>();
		// Cards 2k-1 and 2k hold one pair, so stepping by two checks all six pairs of the 12-card
		// normal board.
		for(int i = 1; i <= 12; i += 2){
			Assert.Equal(Image(i), Image(i + 1));
			Assert.Equal(Image(i) + "_a", Card(i).GetComponent<CardController>().audio);
			Assert.Contains(Image(i), ChoiceDirector.items);
			items.Add(Image(i));
		}
		Assert.Equal(6, items.Count);
		// The tag lookup gives null past the board's size.
		Assert.Null(Card(13));
		Assert.Equal("BackSide_normal", Sprite(1));
		Assert.Contains("particles: ShuffleParticle", output.ToString());
		Assert.Contains("banner shown: Bottom", output.ToString());
		foreach(string name in new[]{"Timer", "Timer_bar", "Change_bar", "Point", "Level"}){
			Assert.NotNull(GameObject.Find(name));
		}
		// Find skips inactive objects, so a null here means Spelling is inactive in arcade mode.
		Assert.Null(GameObject.Find("Spelling"));
	}

	[Fact]
	public void CardsOpenMatchMissCloseAndKeepATapDuringAnAnimation(){
		StartGame("btn_check1", "btn1", "Shapes");
		Tap("Card1");
		// A 0.5 s wait covers the open clip: OpenImage and PlaySound at 0.25 s, EndAnimation at
		// 0.5 s.
		Engine.Wait(0.5f);
		Assert.Equal(Image(1), Sprite(1));
		Assert.Contains("sound: " + Image(1) + "_a", output.ToString());

		// Tapped again, the open card closes.
		Tap("Card1");
		Engine.Wait(0.5f);
		Assert.Equal("BackSide_easy", Sprite(1));

		// A card of another pair is shown, then both close.
		Tap("Card1");
		Engine.Wait(0.5f);
		Tap("Card3");
		Engine.Wait(0.5f);
		Assert.Equal(Image(3), Sprite(3));
		// This wait brings the time since the second tap to 1.5 s, past the 1.25 s CloseImage
		// event of the clips that close after showing.
		Engine.Wait(1.0f);
		Assert.Equal("BackSide_easy", Sprite(1));
		Assert.Equal("BackSide_easy", Sprite(3));

		// Card4 is tapped while Card3 still turns: it is kept, and the pair goes.
		Tap("Card3");
		// Card4 is tapped on the very next frame, before Card3's clip reaches 0.5 s. The 1.6 s
		// wait then passes the 1.0 s Destroy event.
		Tap("Card4");
		Engine.Wait(1.6f);
		Assert.Null(Card(3));
		Assert.Null(Card(4));
		Assert.Equal("100 point", Text("Point"));
		Assert.Contains("particles: DestroyParticle2", output.ToString());
	}

	[Fact]
	public void LearningShowsTheOpenedWordAlone(){
		StartGame("btn_check2", "btn1", "Colors");
		Assert.Null(GameObject.Find("Timer"));
		Assert.Null(GameObject.Find("Point"));

		// All three items on the board, so that OrangeC is among them.
		ChoiceDirector.items = new List<string>{"OrangeC", "Red", "Blue"};
		Engine.Load("GameScene");
		int orange = Image(1) == "OrangeC" ? 1 : Image(3) == "OrangeC" ? 3 : 5;
		Tap("Card" + orange);
		Assert.Equal("Orange", Text("Spelling"));
		Engine.Wait(0.5f);
		int other = orange == 1 ? 3 : 1;
		Tap("Card" + other);
		Assert.Equal(Image(other), Text("Spelling"));
	}

	[Fact]
	public void ArcadeTimersRunDownThenTheCardsChangePlaces(){
		StartGame("btn_check1", "btn2", "Numbers");
		Tap("Card1");
		// One tap frame plus 194 frames make 19.5 s, so the asserted 12.5 implies the normal board
		// starts with 32 s.
		Engine.Wait(19.4f);
		Assert.Equal("12.5", Text("Timer"));
		Assert.True(GameObject.Find("Timer_bar").GetComponent<Image>().fillAmount < 0.4f);
		Assert.True(GameObject.Find("Change_bar").GetComponent<Image>().fillAmount < 0.05f);
		Assert.Contains("animation: Shuffle", output.ToString());

		List<Vector3> places = new List<Vector3>();
		for(int i = 1; i <= 12; i++){
			places.Add(Card(i).transform.position);
		}
		Engine.Wait(1.0f);
		// The open card closed first, then the cards swapped places.
		Assert.Equal("BackSide_normal", Sprite(1));
		// Splitting on the text and subtracting one counts its occurrences: one at the start of
		// the game and one from the change.
		Assert.Equal(2, output.ToString().Split("particles: ShuffleParticle").Length - 1);
		int moved = 0;
		for(int i = 1; i <= 12; i++){
			Assert.Contains(Card(i).transform.position, places);
			if(!Card(i).transform.position.Equals(places[i - 1])){
				moved++;
			}
		}
		Assert.True(moved > 0);
		Assert.True(GameObject.Find("Change_bar").GetComponent<Image>().fillAmount > 0.9f);
	}

	/// <summary>
	/// Clears the easy board pair by pair. Each second card is tapped 0.5 s after the first, and
	/// 1.0 s is left for the destroy clip. The last 0.2 s adds two more frames after the final pair
	/// goes.
	/// </summary>
	static void ClearRound(){
		for(int i = 1; i <= 6; i += 2){
			Tap("Card" + i);
			Engine.Wait(0.5f);
			Tap("Card" + (i + 1));
			Engine.Wait(1.0f);
		}
		Engine.Wait(0.2f);
	}

	[Fact]
	public void RoundClearAddsTimePointsAndLevelThenNextStartsTheNextRound(){
		StartGame("btn_check1", "btn1", "Vegetables");
		ClearRound();
		// Three pairs give 300 points, so anything above that is the clear bonus.
		int bonus = TitleDirector.point - 300;
		Assert.Equal("+" + bonus, Text("AddPoint"));
		Assert.Equal(TitleDirector.point + " point", Text("Point"));
		// For example, a bonus of 150 gives (15 + 1) / 3f + 15 ≈ 20.33, with integer division
		// inside the parentheses and 0.5 s tolerance.
		Assert.Equal((bonus / 10 + 1) / 3f + 15, TitleDirector.time, 0.5f);
		Assert.Equal("Lv.2", Text("Level"));
		Assert.Equal(13f, TitleDirector.change_time);
		Engine.Wait(2.0f);
		Assert.Null(GameObject.Find("AddPoint"));

		Tap("Tweeter");
		Assert.Contains("open: http://twitter.com/intent/tweet?text=https%3A%2F%2Fplay.google.com", output.ToString());
		Tap("btn_next");
		Assert.Equal(TitleDirector.time.ToString("F1"), Text("Timer"));
		Assert.Equal("Lv.2", Text("Level"));
		Assert.NotNull(Card(6));

		// The change time goes down by 3 a round, to its limit of 5.
		for(int level = 3; level <= 5; level++){
			ClearRound();
			Tap("btn_next");
		}
		Assert.Equal("Lv.5", Text("Level"));
		Assert.Equal(5f, TitleDirector.change_time);
	}

	[Fact]
	public void GameOverOpensTheCardsThenSavesANewBestScore(){
		StartGame("btn_check1", "btn1", "Vehicles");
		// 16 s of frames run out the easy timer. The checks then expect every card face up and no
		// sound printed.
		Engine.Wait(16.0f);
		for(int i = 1; i <= 6; i++){
			Assert.Equal(Image(i), Sprite(i));
		}
		Assert.DoesNotContain("sound:", output.ToString());
		// No new best: the first tap returns to the title.
		Tap("Card1");
		Assert.Equal("TitleScene", Engine.Scene);

		Tap("btn1");
		Tap("Vehicles");
		Tap("Card1");
		Engine.Wait(0.5f);
		Tap("Card2");
		// One matched pair scores 100, which beats the saved 0, so this game-over tap leads to the
		// congratulation screen.
		Engine.Wait(16.0f);
		Tap("Card3");
		Assert.NotNull(GameObject.Find("Bg_congratulation"));
		Assert.Equal("100", Text("BestScore"));
		Assert.Equal(100, PlayerPrefs.GetInt("best_score"));
		Tap("Card3");
		Assert.Equal("TitleScene", Engine.Scene);
		Assert.Equal("100", Text("BestScore"));
	}

	[Fact]
	public void BackInTheGameReturnsToTheTitleAndHidesAndDestroysTheBanner(){
		StartGame("btn_check2", "btn3", "Fruits");
		Engine.Back();
		Assert.Equal("TitleScene", Engine.Scene);
		Assert.Contains("banner hidden", output.ToString());
		Assert.Contains("banner destroyed", output.ToString());
	}
}
