using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the program afresh: no saved prefs, the game's statics as at a first start,
// TitleScene loaded through play's scenes, and what the game prints kept in output.
public class Play {
	protected StringWriter output = new StringWriter();

	public Play(){
		File.Delete(Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"));
		TitleDirector.is_setting = true;
		TitleDirector.gm = TitleDirector.game_mode.ARCADE;
		Engine.Quit = false;
		Console.SetOut(output);
		Scenes.Register();
		Engine.Load("TitleScene");
	}

	protected static void Tap(string name){
		Assert.True(Engine.Tap(name), name);
	}

	// Picks the mode in the settings popup, then the difficulty and the category.
	protected static void StartGame(string mode, string difficulty, string category){
		Tap(mode);
		Tap("btn_save");
		Tap(difficulty);
		Tap(category);
	}

	protected static string Text(string name){
		return GameObject.Find(name).GetComponent<Text>().text;
	}

	protected static GameObject Card(int number){
		return GameObject.FindGameObjectWithTag("Card" + number);
	}

	protected static string Image(int number){
		return Card(number).GetComponent<CardController>().image;
	}

	protected static string Sprite(int number){
		return Card(number).GetComponent<SpriteRenderer>().sprite.name;
	}
}
