/*
 * The start: registers the scenes, loads TitleScene and plays one command a line from standard
 * input until the game quits or the input ends:
 *   tap NAME       a frame with a tap on the object with that tag, else that name
 *   wait SECONDS   frames of 0.1 s
 *   back           a frame with the back key
 *   show           the scene and each object on screen
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
	public static void Main(){
		Scenes.Register();
		Engine.Load("TitleScene");

		string line;
		while(!Engine.Quit && (line = Console.ReadLine()) != null){
			string[] words = line.Trim().Split(' ', 2);
			if(words[0] == "tap" && words.Length == 2){
				if(!Engine.Tap(words[1])){
					Console.WriteLine("no " + words[1] + " on screen");
				}
			}
			else if(words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], out float seconds)){
				Engine.Wait(seconds);
			}
			else if(words[0] == "back"){
				Engine.Back();
			}
			else if(words[0] == "show"){
				Show();
			}
			else if(words[0] != ""){
				Console.WriteLine("commands: tap NAME, wait SECONDS, back, show");
			}
		}
	}

	static void Show(){
		Console.WriteLine("scene: " + Engine.Scene);
		foreach(GameObject go in Engine.Objects){
			if(!go.activeInHierarchy){
				continue;
			}
			string line = "  " + go.name + " [" + go.tag + "] " + go.transform.position;
			if(go.GetComponent<Text>()){
				line += " text: " + go.GetComponent<Text>().text;
			}
			if(go.GetComponent<Image>()){
				line += " fill: " + go.GetComponent<Image>().fillAmount.ToString("F2");
			}
			if(go.GetComponent<SpriteRenderer>() && go.GetComponent<SpriteRenderer>().sprite){
				line += " sprite: " + go.GetComponent<SpriteRenderer>().sprite.name;
			}
			Console.WriteLine(line);
		}
	}
}
