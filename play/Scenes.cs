/*
 * The scenes' objects, built in code in place of the engine's scene files: each scene holds the
 * objects that the scripts look up, by their names and tags. Tappable objects get a Collider and
 * a place of their own, two units from any other.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects in code. Register maps five scene names to builder methods, and
/// Engine.Load clears the object list and calls the chosen builder, which makes the director
/// behaviours, the UI texts and images, and the tappable buttons. The three game scenes differ only
/// in card count and back-side sprite. Every builder resets the buttons counter first, so each
/// scene's row of buttons starts again at x = 0.
/// </summary>
public static class Scenes {
	// The card prefab's animation events: clip -> (time in seconds, method).
	static Dictionary<string, (float, string)[]> clips = new Dictionary<string, (float, string)[]>{
		{"ani_Open", new[]{(0.25f, "OpenImage"), (0.25f, "PlaySound"), (0.5f, "EndAnimation")}},
		{"ani_Open_NoSound", new[]{(0.25f, "OpenImage"), (0.5f, "EndAnimation"), (0.5f, "EndAllCardOpen")}},
		{"ani_Close", new[]{(0.25f, "CloseImage"), (0.5f, "EndAnimation")}},
		{"ani_Touch", new[]{(0.25f, "OpenImage"), (0.25f, "PlaySound"), (1.25f, "CloseImage"), (1.5f, "EndAnimation")}},
		{"ani_LongClose", new[]{(1.25f, "CloseImage"), (1.5f, "EndAnimation")}},
		{"ani_Destroy", new[]{(0.25f, "OpenImage"), (0.25f, "PlaySound"), (1.0f, "EndAnimation"), (1.0f, "Destroy")}},
		{"ani_Vib", new (float, string)[0]}
	};

	/// <summary>
	/// Next free slot in the button row. Button reads it and then increments it, so the nth button
	/// of a scene (counting from 0) stands at x = 2n.
	/// </summary>
	static int buttons;

	public static void Register(){
		Engine.Scenes["TitleScene"] = Title;
		Engine.Scenes["ChoiceScene"] = Choice;
		// Easy, normal and hard boards have 6, 12 and 20 cards. Each passes the sprite name that
		// Resources.Load uses for the card backs.
		Engine.Scenes["GameScene"] = () => Game(6, "BackSide_easy");
		Engine.Scenes["GameScene_Normal"] = () => Game(12, "BackSide_normal");
		Engine.Scenes["GameScene_Hard"] = () => Game(20, "BackSide_hard");
	}

	static GameObject Make(string name, GameObject parent = null){
		GameObject go = new GameObject(name);
		if(parent != null){
			go.transform.parent = parent.transform;
		}
		return go;
	}

	// Buttons stand in a row below the board.
	static GameObject Button(string tag, GameObject parent = null){
		GameObject go = Make(tag, parent);
		go.tag = tag;
		// For example, the third button made in a scene lands at (4, -4). Cards sit at y of 0 or
		// more, so at y = -4 a button never falls inside a card's 0.5-unit hit box.
		go.transform.position = new Vector2(2 * buttons++, -4);
		go.AddComponent<Collider>();
		return go;
	}

	static void Title(){
		buttons = 0;
		Make("TitleDirector").AddComponent<TitleDirector>();
		GameObject setting = Make("Bg_setting");
		// check has no Collider, so it cannot be tapped. It is only moved and read by its
		// position.
		Make("check", setting);
		// These buttons are children of Bg_setting, so while that object is inactive, Find, Tap
		// and raycasts all skip them.
		Button("btn_check1", setting);
		Button("btn_check2", setting);
		Button("btn_save", setting);
		Make("BestScore").AddComponent<Text>();
		foreach(string tag in new[]{"btn1", "btn2", "btn3", "btn_quit", "btn_setting", "privacy policy", "feed back"}){
			Button(tag);
		}
	}

	static void Choice(){
		buttons = 0;
		Make("ChoiceDirector").AddComponent<ChoiceDirector>();
		Make("BestScore").AddComponent<Text>();
		foreach(string tag in new[]{"Fruits", "Vegetables", "Vehicles", "Shapes", "Colors", "Numbers", "btn_quit", "feed back"}){
			Button(tag);
		}
	}

	static void Game(int card_size, string back_side){
		buttons = 0;
		Make("GameDirector").AddComponent<GameDirector>();
		Make("CardGenerator").AddComponent<CardGenerator>();
		foreach(string name in new[]{"Timer", "Point", "Level", "Spelling", "AddTime", "AddPoint", "BestScore"}){
			Make(name).AddComponent<Text>();
		}
		Make("Timer_bar").AddComponent<Image>();
		Make("Change_bar").AddComponent<Image>();
		Make("Shuffle").AddComponent<Animation>();
		// Tweeter is made a child of btn_next, so it is hidden whenever btn_next is. btn_next
		// takes x = 0 and Tweeter x = 2.
		Button("Tweeter", Button("btn_next"));
		Make("Bg_congratulation");
		foreach(string name in new[]{"DestroyParticle1", "DestroyParticle2", "ShuffleParticle"}){
			Make(name).AddComponent<ParticleSystem>();
		}
		for(int i = 0; i < card_size; i++){
			GameObject card = Make("CardPrefab");
			card.tag = "Card" + (i + 1);
			// i % 5 is the column and i / 5 the row. For example, i = 6 (Card7) lands at (2, 2),
			// and a 20-card board fills four rows.
			card.transform.position = new Vector2(2 * (i % 5), 2 * (i / 5));
			card.AddComponent<Animator>().clips = clips;
			// If no png with that name is under Resources, the sprite stays null and Show prints
			// no sprite for the card.
			card.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(back_side);
			card.AddComponent<AudioSource>();
			card.AddComponent<CardController>();
			card.AddComponent<Collider>();
		}
	}
}
