/*
 * Category picker shown between the title and game scenes. A click is raycast into the scene, and
 * the tag of the hit collider picks one of six word lists. That list is published through the
 * static items field, and then StartGame loads the board scene chosen earlier on the title screen
 * in TitleDirector.load_scene. Start copies TitleDirector's best score into the BestScore text.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ChoiceDirector : MonoBehaviour {
	/// <summary>
	/// Static so the selected list outlives this scene and can be read after the load; it holds a
	/// reference to one of the instance lists below, not a copy.
	/// </summary>
	public static List<string> items = new List<string>();
	public GameObject best_score;
	int bs;

	List<string> fruits = new List<string>{"Apple", "Orange", "Peach", "Strawberry", "Watermelon", "Grape", "Mango", "Melon", "Plum", "Pineapple", "Kiwi", "Banana"};
	List<string> vegetables = new List<string>{"Bean", "Broccoli", "Carrot", "Cucumber", "Mushroom", "Onion", "Potato", "Pumpkin", "Sweet Pepper", "Tomato"};
	List<string> vehicles = new List<string>{"Airplane", "Ambulance", "Automobile", "Bicycle", "Bus", "Fire Truck", "Rocket", "Ship", "Train", "Truck"};
	List<string> shapes = new List<string>{"Circle", "Dodecagon", "Hexagon", "Octagon", "Parallelogram", "Pentagon", "Right Triangle", "Square", "Trapezoid", "Triangle"};
	List<string> colors = new List<string>{"Black", "Blue", "Brown", "Green", "OrangeC", "Pink", "Purple", "Red", "Skyblue", "White", "Yellow"};
	List<string> numbers = new List<string>{"Zero", "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight", "Nine"};

	static Dictionary<string, int> aw;

	// Use this for initialization
	void Awake() {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		// Forces a 9:16 portrait frame from the current width using integer math, e.g. width 1080
		// gives 1080*16/9 = 1920.
		Screen.SetResolution(Screen.width, Screen.width*16/9, true);
	}

	void Start() {
		bs = TitleDirector.bs;
		best_score = GameObject.Find("BestScore");
		best_score.GetComponent<Text>().text = bs.ToString();
	}

	// Update is called once per frame
	void Update() {
		if(Input.GetMouseButtonUp(0)){
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			
			if (Physics.Raycast(ray, out hit, Mathf.Infinity)){
				Debug.Log(hit.collider.tag);
				
				
				if(hit.collider.tag == "Fruits"){
					items = fruits;
					
					StartGame();
				}
				else if(hit.collider.tag == "Vegetables"){
					items = vegetables;
					
					StartGame();
				}
				else if(hit.collider.tag == "Vehicles"){
					items = vehicles;
					
					StartGame();
				}
				else if(hit.collider.tag == "Shapes"){
					items = shapes;
					
					StartGame();
				}
				else if(hit.collider.tag == "Colors"){
					items = colors;
					
					StartGame();
				}
				else if(hit.collider.tag == "Numbers"){
					items = numbers;
					
					StartGame();
				}
				else if(hit.collider.tag == "btn_quit"){
					Application.Quit();
				}
				else if(hit.collider.tag == "feed back"){
					Application.OpenURL("https://play.google.com/store/apps/details?id=com.Company.MemoryCard");
				}
			}
		}
		
		if (Input.GetKeyDown (KeyCode.Escape)){
			Application.Quit ();
		}
	}

	/// <summary>
	/// Loads the scene whose name TitleDirector.load_scene holds; if that name matches none of the
	/// three, the click leaves the player on this screen.
	/// </summary>
	void StartGame(){
		if(TitleDirector.load_scene == "GameScene"){
			SceneManager.LoadScene("GameScene");
		}
		else if(TitleDirector.load_scene == "GameScene_Normal"){
			SceneManager.LoadScene("GameScene_Normal");
		}
		else if(TitleDirector.load_scene == "GameScene_Hard"){
			SceneManager.LoadScene("GameScene_Hard");
		}
	}
}
