/*
 * Title screen that sets up a run and holds the settings every other scene reads. A click on a
 * difficulty button fills the static board size, timers, score and level, names the board scene,
 * and moves on to the category screen. Other buttons quit, open pages or show the mode panel.
 * While the panel is open, only its two mode checks and its save button respond, and save stores
 * the mode in PlayerPrefs. Start restores the saved mode and best score.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TitleDirector : MonoBehaviour {
	public static int card_size;
	public static string load_scene;

	public static float time;
	public static float START_TIME;
	public static float change_time;
	public static float change_time_limit;
	public static float change_time_reduce;

	public static int point;
	public static int level;
	public static int bs;

	public enum game_mode{NONE=-1, ARCADE=0, LEARNING, NUM};
	public static game_mode gm;

	public GameObject setting, check, best_score;
	/// <summary>
	/// Static and true at launch, so the mode panel opens on the first visit; once saved, it stays
	/// closed when the player returns to this scene later in the session.
	/// </summary>
	public static bool is_setting = true;

	// Use this for initialization
	void Awake() {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		Screen.SetResolution(Screen.width, Screen.width*16/9, true);
	}

	void Start() {
		check = GameObject.Find("check");
		setting = GameObject.Find("Bg_setting");
		best_score = GameObject.Find("BestScore");

		setting.SetActive(false);
		
		// With no saved mode, gm keeps its default value 0, which is ARCADE.
		if(PlayerPrefs.HasKey("game_mode")){
			if(PlayerPrefs.GetInt("game_mode") == (int)game_mode.ARCADE){
				gm = game_mode.ARCADE;
				// The check mark's two positions mark the arcade and learning rows of the panel.
				check.transform.position = new Vector2(1.9f, 0.87f);
			}
			else if(PlayerPrefs.GetInt("game_mode") == (int)game_mode.LEARNING){
				gm = game_mode.LEARNING;
				check.transform.position = new Vector2(1.9f, 0.06f);
			}
		}
		
		// The loaded best score is the value GameDirector compares against to decide on a new
		// record.
		if(PlayerPrefs.HasKey("best_score")){
			bs = PlayerPrefs.GetInt("best_score");
			best_score.GetComponent<Text>().text = PlayerPrefs.GetInt("best_score").ToString();
		}
		else{
			bs = 0;
			best_score.GetComponent<Text>().text = "0";
		}

		if(is_setting){
			setting.SetActive(true);
		}
	}

	// Update is called once per frame
	void Update() {
		if(Input.GetMouseButtonUp(0)){
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;

			if (Physics.Raycast(ray, out hit, Mathf.Infinity)){
				Debug.Log(hit.collider.tag);

				if(is_setting == false){
					if(hit.collider.tag == "btn1"){
						// Easy preset: 6 cards, 15 seconds, and a reshuffle every 16 seconds,
						// shortened by 3 per level down to 5. The other two buttons follow the
						// same pattern with larger boards and longer times.
						card_size = 6;

						point = 0;
						level = 1;
						START_TIME = 15;
						time = START_TIME;
						change_time = 16f;
						change_time_limit = 5f;
						change_time_reduce = 3f;

						load_scene = "GameScene";
						SceneManager.LoadScene("ChoiceScene");
					}
					else if(hit.collider.tag == "btn2"){
						card_size = 12;

						point = 0;
						level = 1;
						START_TIME = 32;
						time = START_TIME;
						change_time = 20f;
						change_time_limit = 8f;
						change_time_reduce = 4f;

						load_scene = "GameScene_Normal";
						SceneManager.LoadScene("ChoiceScene");
					}
					else if(hit.collider.tag == "btn3"){
						card_size = 20;

						point = 0;
						level = 1;
						START_TIME = 60;
						time = START_TIME;
						change_time = 28f;
						change_time_limit = 8f;
						change_time_reduce = 4f;

						load_scene = "GameScene_Hard";
						SceneManager.LoadScene("ChoiceScene");
					}
					else if(hit.collider.tag == "btn_quit"){
						Application.Quit ();
					}
					else if(hit.collider.tag == "btn_setting"){
						if(gm == game_mode.ARCADE){
							check.transform.position = new Vector2(1.9f, 0.87f);
						}
						else{
							check.transform.position = new Vector2(1.9f, 0.06f);
						}

						setting.SetActive(true);
						is_setting = true;
					}
					else if(hit.collider.tag == "privacy policy"){
						Application.OpenURL("https://privacy.example/policy");
					}
					else if(hit.collider.tag == "feed back"){
						Application.OpenURL("https://play.google.com/store/apps/details?id=com.Company.MemoryCard");
					}
				}
				else if(is_setting){
					if(hit.collider.tag == "btn_check1"){
						gm = game_mode.ARCADE;
						check.transform.position = new Vector2(1.9f, 0.87f);
						Debug.Log((int)gm);
					}
					else if(hit.collider.tag == "btn_check2"){
						gm = game_mode.LEARNING;
						check.transform.position = new Vector2(1.9f, 0.06f);
						Debug.Log((int)gm);
					}
					else if(hit.collider.tag == "btn_save"){
						// The mode is written to PlayerPrefs only here; a check clicked without
						// saving changes gm for this session only.
						PlayerPrefs.SetInt("game_mode", (int)gm);
						setting.SetActive(false);
						is_setting = false;
					}
				}
			}
		}

		if (Input.GetKeyDown (KeyCode.Escape)){
			Application.Quit ();
		}
	}
}
