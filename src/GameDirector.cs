/*
 * Runs one round of a card-matching board and the flow between rounds. Update drives a step
 * machine: a first click opens a card and moves IDLE to SELECTED, and a second click closes it,
 * removes the pair or shows a mismatch, then returns to IDLE. Clicks that land while is_rotating
 * is set are buffered in temp_card. In arcade mode a round timer and a shuffle timer run down, and
 * ClearEvent writes score, level and times back into TitleDirector's statics so the reloaded scene
 * starts the next level from them. Running out of time opens every card.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GoogleMobileAds.Api;

public class GameDirector : MonoBehaviour {

	//보이는 배너 참조
	private BannerView bannerView;

	/// <summary>
	/// Base of the tweet intent link; ShareToTwitter appends the escaped text and language to it.
	/// </summary>
	private const string TWITTER_ADDRESS = "http://twitter.com/intent/tweet";

	public enum STEP{NONE=-1, IDLE=0, SELECTED, CLEAR, GAMEOVER, NUM};

	private int card_size;
	private int item_size;
	private string load_scene;

	/// <summary>
	/// Static copies of TitleDirector's round values, reloaded in Start; ClearEvent pushes updates
	/// back so the next level continues from them.
	/// </summary>
	static int point;
	static int level;
	static float time;
	/// <summary>
	/// Seconds until the next automatic reshuffle; reset to CHANGE_TIME in Start and by
	/// ChangeCard's IDLE branch.
	/// </summary>
	float ch_time;

	static float CHANGE_TIME;
	
	GameObject select_card1, select_card2, temp_card;
	int card1_num, card2_num;

	/// <summary>
	/// Set whenever a card animation starts; while true, clicks are buffered rather than acted on,
	/// and the lower step switch in Update is skipped.
	/// </summary>
	public bool is_rotating;
	public bool is_clear_eventing;
	public bool is_shuffleText_animation;
	
	public bool is_congratuation;
	
	GameObject timerText, timerBar, changeBar, shuffleText, bestScoreText, pointText, levelText, spellingText;
	GameObject btnNext;
	
	GameObject addTimeText, addPointText;
	
	GameObject gen;
	
	public STEP step = STEP.NONE;
	/// <summary>
	/// Below zero means no pending click; a release resets it to 0, and frames without a release
	/// advance it.
	/// </summary>
	float click_timer = -1f;
	float CLICK_GRACE_TIME = 0.5f;
	
	GameObject destroyParticle1, destroyParticle2;
	
	// pop up text
	// #CongretuationPopUpWinodw
	GameObject bg_congratulation;

	
	
	// Use this for initialization
	void Start(){
		card_size = TitleDirector.card_size;
		item_size = card_size / 2;

		load_scene = TitleDirector.load_scene;

		point = TitleDirector.point;
		level = TitleDirector.level;
		time = TitleDirector.time;
		CHANGE_TIME = TitleDirector.change_time;
		ch_time = CHANGE_TIME;

		step = STEP.IDLE;

		select_card1 = null;
		select_card2 = null;
		temp_card = null;

		card1_num = 0;
		card2_num = 0;

		timerText = GameObject.Find("Timer");
		timerBar = GameObject.Find("Timer_bar");
		changeBar = GameObject.Find("Change_bar");
		shuffleText = GameObject.Find("Shuffle");
		spellingText = GameObject.Find("Spelling");
		gen = GameObject.Find("CardGenerator");
		pointText = GameObject.Find("Point");
		levelText = GameObject.Find("Level");
		btnNext = GameObject.Find("btn_next");
		btnNext.SetActive(false);
		
		timerText.GetComponent<Text>().text = time.ToString("F1");
		pointText.GetComponent<Text>().text = point.ToString() + " point";
		levelText.GetComponent<Text>().text = "Lv." + level.ToString();

		addTimeText = GameObject.Find("AddTime");
		addTimeText.SetActive(false);

		addPointText = GameObject.Find("AddPoint");
		addPointText.SetActive(false);
		
		destroyParticle1 = GameObject.Find("DestroyParticle1");
		destroyParticle2 = GameObject.Find("DestroyParticle2");
		
		bg_congratulation = GameObject.Find("Bg_congratulation");
		bg_congratulation.SetActive(false);
		
		bestScoreText = GameObject.Find("BestScore");
		bestScoreText.SetActive(false);
		
		// Learning mode has no clock or score, so its timer, shuffle, level and point UI is
		// hidden; arcade mode hides the spelling text instead.
		if(TitleDirector.gm == TitleDirector.game_mode.LEARNING){
			timerText.SetActive(false);
			timerBar.SetActive(false);
			changeBar.SetActive(false);
			shuffleText.SetActive(false);
			
			levelText.SetActive(false);
			pointText.SetActive(false);
		}
		else{
			spellingText.SetActive(false);
		}
		
//////////////////////광고////////////////////////////////
		string adUnitId = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
	    bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);
	
	    AdRequest request = new AdRequest.Builder()
	                                     .TagForChildDirectedTreatment(true)
	                                     .AddExtra("is_designed_for_families", "true")
	                                     .Build();
	
		bannerView.LoadAd(request);
		
		bannerView.Show();
	}
	
	// Update is called once per frame
	void Update(){
		if(TitleDirector.gm == TitleDirector.game_mode.ARCADE){
			// Both clocks run only while the board is playable, so they stop on clear, on game
			// over and on the end screen.
			if(step == STEP.IDLE || step == STEP.SELECTED){
				time -= Time.deltaTime;
				ch_time -= Time.deltaTime;
				
				DecreaseTimerBar();
			}

			if(time < 0){
				time = 0;
			}
			
			// The shuffle warning animation starts once when under a second remains; the flag is
			// cleared when the shuffle fires.
			if(is_shuffleText_animation == false && ch_time < 1){
				is_shuffleText_animation = true;
				
				shuffleText.GetComponent<Animation>().Play();
			}
			
			// ChangeCard does nothing while a card is turning, so this call repeats every frame
			// until it can act. From SELECTED it first closes the open card, and a later call from
			// IDLE does the actual reshuffle.
			if(ch_time < 0){
				is_shuffleText_animation = false;
				
				ChangeCard();
			}
			
			timerText.GetComponent<Text>().text = time.ToString("F1");
		}
		
		if(Input.GetMouseButtonUp(0)){
			click_timer = 0;
			
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			

			
			if (Physics.Raycast(ray, out hit, Mathf.Infinity)){
				Debug.Log(hit.collider.tag);
	
				if(is_rotating == false){
					switch(step){
						case STEP.IDLE : // 맨 처음 화면 상태
							is_rotating = true;
							
							// Card tags are numbered (Card1, Card2 and so on), so looking up the
							// hit's tag returns the clicked card itself.
							select_card1 = GameObject.FindGameObjectWithTag(hit.collider.tag);
							select_card1.GetComponent<Animator>().Rebind();
							select_card1.GetComponent<Animator>().Play("ani_Open");
							select_card1.GetComponent<CardController>().is_open = true;
							
							if(TitleDirector.gm == TitleDirector.game_mode.LEARNING){
								IndicateSpell(select_card1);
							}
							
							// Strips every non-digit from the tag to get the card number, e.g.
							// Card7 gives 7.
							string num = Regex.Replace(hit.collider.tag, @"\D", string.Empty);
							card1_num = System.Int32.Parse(num);
							
							step = STEP.SELECTED;
							break;
							
						case STEP.SELECTED : // 캐릭터 카드 선택이 처음인 상태
							select_card2 = GameObject.FindGameObjectWithTag(hit.collider.tag);
							
							string num2 = Regex.Replace(hit.collider.tag, @"\D", string.Empty);
							card2_num = System.Int32.Parse(num2);
							
							// Clicking the already open card again closes it and ends the
							// selection without a match.
							if(card1_num == card2_num){
								is_rotating = true;
								
								select_card2.GetComponent<Animator>().Rebind();
								select_card2.GetComponent<Animator>().Play("ani_Close");
								select_card2.GetComponent<CardController>().is_open = false;
							}
							else if((card1_num+1)/2 == (card2_num+1)/2){
								is_rotating = true;
								
								select_card2.GetComponent<Animator>().Rebind();
								select_card2.GetComponent<Animator>().Play("ani_Destroy");
								
								if(TitleDirector.gm == TitleDirector.game_mode.LEARNING){
									IndicateSpell(select_card2);
								}
								
								select_card1.GetComponent<CardController>().is_open = true;
								select_card2.GetComponent<CardController>().is_open = true;
							}
							else{
								// On a mismatch the second card shows a short touch and the first
								// card plays a longer close; both end up marked closed.
								is_rotating = true;
								
								select_card2.GetComponent<Animator>().Rebind();
								select_card2.GetComponent<Animator>().Play("ani_Touch");
								select_card2.GetComponent<CardController>().is_open = false;
								
								if(TitleDirector.gm == TitleDirector.game_mode.LEARNING){
									IndicateSpell(select_card2);
								}
								
								select_card1.GetComponent<Animator>().Rebind();
								select_card1.GetComponent<Animator>().Play("ani_LongClose");
								select_card1.GetComponent<CardController>().is_open = false;
							}
							
							step = STEP.IDLE;
							break;
						// After a clear the board answers only the next button, which reloads the
						// same difficulty scene for the next level, and the share button.
						case STEP.CLEAR :
							if(hit.collider.tag == "btn_next"){
								SceneManager.LoadScene(load_scene);
							}
							else if(hit.collider.tag == "Tweeter"){
								ShareToTwitter("https://play.google.com/store/apps/details?id=com.Company.MemoryCard", "kor");
							}							
							break;
					}
				}
				else{
					// A click during a card animation is kept in temp_card, and a newer one
					// replaces it; the lower switch replays it once is_rotating clears.
					if(0f <= click_timer && click_timer <= CLICK_GRACE_TIME){
						click_timer = -1f;
						temp_card = GameObject.FindGameObjectWithTag(hit.collider.tag);
					}
				}
			}
		}
		else if(click_timer >= 0){
			click_timer += Time.deltaTime;
		}
		
		// Second switch: replays buffered clicks and checks for clear or game over, but only when
		// no card is turning.
		if(is_rotating == false){
			switch(step){
				case STEP.IDLE :
					if(temp_card){
						is_rotating = true;
						
						select_card1 = temp_card;
						temp_card = null;
						
						select_card1.GetComponent<Animator>().Rebind();
						select_card1.GetComponent<Animator>().Play("ani_Open");
						select_card1.GetComponent<CardController>().is_open = true;
						
						if(TitleDirector.gm == TitleDirector.game_mode.LEARNING){
							IndicateSpell(select_card1);
						}
						
						string num = Regex.Replace(select_card1.tag, @"\D", string.Empty);
						card1_num = System.Int32.Parse(num);
						
						step = STEP.SELECTED;
					}
					
					// Clear is detected when no object named CardPrefab remains. This is checked
					// before the timeout, so emptying the board at zero seconds still counts as a
					// clear.
					if(!GameObject.Find("CardPrefab")){
						Debug.Log("GameClear");
						
						step = STEP.CLEAR;
					}
					else if(time <= 0 && TitleDirector.gm == TitleDirector.game_mode.ARCADE){
						Debug.Log("GameOver");
						
						step = STEP.GAMEOVER;
					}
					break;
				case STEP.SELECTED :
					if(temp_card){
						select_card2 = temp_card;
						temp_card = null;
						
						string num = Regex.Replace(select_card2.tag, @"\D", string.Empty);
						card2_num = System.Int32.Parse(num);
						
						if(card1_num == card2_num){
							is_rotating = true;
							
							select_card2.GetComponent<Animator>().Rebind();
							select_card2.GetComponent<Animator>().Play("ani_Close");
							select_card2.GetComponent<CardController>().is_open = false;
						}
						else if((card1_num+1)/2 == (card2_num+1)/2){
							is_rotating = true;
							
							select_card2.GetComponent<Animator>().Rebind();
							select_card2.GetComponent<Animator>().Play("ani_Destroy");
							
							if(TitleDirector.gm == TitleDirector.game_mode.LEARNING){
								IndicateSpell(select_card2);
							}
							
							select_card1.GetComponent<CardController>().is_open = true;
							select_card2.GetComponent<CardController>().is_open = true;
						}
						else{
							is_rotating = true;
							
							select_card2.GetComponent<Animator>().Rebind();
							select_card2.GetComponent<Animator>().Play("ani_Touch");
							select_card2.GetComponent<CardController>().is_open = false;
							
							if(TitleDirector.gm == TitleDirector.game_mode.LEARNING){
								IndicateSpell(select_card2);
							}
							
							select_card1.GetComponent<Animator>().Rebind();
							select_card1.GetComponent<Animator>().Play("ani_LongClose");
							select_card1.GetComponent<CardController>().is_open = false;
						}
						
						step = STEP.IDLE;
					}
					if(!GameObject.Find("CardPrefab")){
						Debug.Log("GameClear");
						
						step = STEP.CLEAR;
					}
					else if(time <= 0 && TitleDirector.gm == TitleDirector.game_mode.ARCADE){
						Debug.Log("GameOver");
						
						step = STEP.GAMEOVER;
					}
					break;
				case STEP.CLEAR :
					// The flag keeps ClearEvent from running again on later frames while step
					// stays CLEAR.
					if(!is_clear_eventing){
						is_clear_eventing = true;
						
						
						ClearEvent();
					}
					break;
				case STEP.GAMEOVER :
					// Card_AllOpen sets is_rotating, so this switch stops reaching here on later
					// frames.
					Card_AllOpen();
					break;
				case STEP.NONE :
					if(Input.GetMouseButtonDown(0)){
						// A new best score in arcade mode is saved and shown on the first click,
						// hiding the game UI. The next click, or any click without a record, goes
						// to the title.
						if(point > TitleDirector.bs && is_congratuation == false && TitleDirector.gm == TitleDirector.game_mode.ARCADE){
							is_congratuation = true;
							
							TitleDirector.bs = point;
							PlayerPrefs.SetInt("best_score", TitleDirector.bs);
							
							bestScoreText.GetComponent<Text>().text = point.ToString();
						
							timerText.SetActive(false);
							timerBar.SetActive(false);
							shuffleText.SetActive(false);
							changeBar.SetActive(false);
							
							levelText.SetActive(false);
							pointText.SetActive(false);
							
							bg_congratulation.SetActive(true);
							bestScoreText.SetActive(true);
						}
						else{
							SceneManager.LoadScene("TitleScene");
						}
					}
					break;
			}
		}
		
		if (Input.GetKeyDown(KeyCode.Escape)){	//back button click
			SceneManager.LoadScene("TitleScene");
		}
	}
	
	//앱을 종료(꺼졌을 때)할 때 호출됨
	void OnDisable()
	{
		bannerView.Hide();
	}
	
	void OnDestroy()
	{
		bannerView.Destroy();
	}
	
	/// <summary>
	/// Works on select_card1 and select_card2, so it has to run while they still hold the matched
	/// pair, before another selection replaces them. Arcade mode adds 100 points per pair.
	/// </summary>
	public void Card_Destroy(){
		if(TitleDirector.gm == TitleDirector.game_mode.ARCADE){
			point += 100;
			pointText.GetComponent<Text>().text = point.ToString() + " point";
		}
		
		destroyParticle1.GetComponent<ParticleSystem>().transform.position = select_card1.transform.position;
		destroyParticle1.GetComponent<ParticleSystem>().Play();
		Destroy(select_card1);
		destroyParticle2.GetComponent<ParticleSystem>().transform.position = select_card2.transform.position;
		destroyParticle2.GetComponent<ParticleSystem>().Play();
		Destroy(select_card2);
	}
	
	/// <summary>
	/// Reveals the remaining cards by tags Card1 to Card{card_size}, e.g. 6 cards checks Card1 to
	/// Card6. Removed cards are skipped, and cards already open are not replayed.
	/// </summary>
	public void Card_AllOpen(){
		is_rotating = true;

		for(int i=1; i<card_size+1; i++){
			if(GameObject.FindGameObjectWithTag("Card" + i) != null){
				GameObject card = GameObject.FindGameObjectWithTag("Card" + i);
				Debug.Log(card.tag);

				if(!card.GetComponent<CardController>().is_open){
					card.GetComponent<Animator>().Rebind();
					card.GetComponent<Animator>().Play("ani_Open_NoSound");
				}
			}
		}
	}

	public void GameOver(){
		step = STEP.NONE;
	}
	
	/// <summary>
	/// Fills each bar by its remaining fraction, e.g. 7.5 of 15 seconds gives 0.5.
	/// TitleDirector.time holds the level's starting time, because ClearEvent rewrites it.
	/// </summary>
	public void DecreaseTimerBar(){
		timerBar.GetComponent<Image>().fillAmount = time / TitleDirector.time;
		changeBar.GetComponent<Image>().fillAmount = ch_time / CHANGE_TIME;
	}
	
	/// <summary>
	/// The text effect is started first because the coroutine reads time before its first yield,
	/// before the lines below change it. On the easy board (START_TIME 15), 12.7 seconds left adds
	/// 12*10 = 120 points and carries 12.7/3 + 15 ≈ 19.2 seconds into the next level. The shuffle
	/// interval shrinks per level down to its limit, e.g. 16, 13, 10, 7, then 4 is clamped to 5.
	/// </summary>
	public void ClearEvent(){
		if(TitleDirector.gm == TitleDirector.game_mode.ARCADE){
			StartCoroutine(TextEffect());
			
			point += ((int)time)*10;
			TitleDirector.point = point;
			time = time/3 + TitleDirector.START_TIME;
			TitleDirector.time = time;
			level += 1;
			TitleDirector.level = level;
			
			CHANGE_TIME -= TitleDirector.change_time_reduce;
			TitleDirector.change_time = CHANGE_TIME;
			if(CHANGE_TIME <= TitleDirector.change_time_limit){
				CHANGE_TIME = TitleDirector.change_time_limit;
				TitleDirector.change_time = CHANGE_TIME;
			}
			
			timerText.GetComponent<Text>().text = time.ToString("F1");
			pointText.GetComponent<Text>().text = point.ToString() + " point";
			levelText.GetComponent<Text>().text = "Lv." + level.ToString();
			timerBar.GetComponent<Image>().fillAmount = 1f;
			changeBar.GetComponent<Image>().fillAmount = 1f;
		}
		
		btnNext.SetActive(true);
	}
	
	/// <summary>
	/// The colors list stores orange as OrangeC, so the suffix is dropped for display; other names
	/// are shown as stored.
	/// </summary>
	public void IndicateSpell(GameObject go){
		string word;
		
		if(go.GetComponent<CardController>().image == "OrangeC"){
			word = "Orange";
		}
		else{
			word = go.GetComponent<CardController>().image;
		}

		spellingText.GetComponent<Text>().text = word;
	}
	
	/// <summary>
	/// Skips entirely while a card is turning. From IDLE it asks the CardGenerator to redeal and
	/// restarts the shuffle timer. From SELECTED it only closes the open card and returns to IDLE,
	/// leaving the redeal to a later call.
	/// </summary>
	public void ChangeCard(){
		if(is_rotating == false){
			temp_card = null;
			
			switch(step){
				case STEP.IDLE :
					gen.GetComponent<CardGenerator>().Change_card();
					
					is_rotating = false;
					
					select_card1 = null;
					select_card2 = null;
					
					card1_num = 0;
					card2_num = 0;
					
					ch_time = CHANGE_TIME;
					changeBar.GetComponent<Image>().fillAmount = 1f;
					break;
				case STEP.SELECTED :
					is_rotating = true;
					
					select_card1.GetComponent<Animator>().Rebind();
					select_card1.GetComponent<Animator>().Play("ani_Close");
					select_card1.GetComponent<CardController>().is_open = false;
					
					step = STEP.IDLE;
					break;
			}
		}
	}
	
	/// <summary>
	/// Shows the points and seconds ClearEvent is about to add, using the same formulas. It then
	/// lowers both texts' alpha by half the frame time each frame, so fading from full opacity
	/// takes about two seconds, and hides them.
	/// </summary>
	IEnumerator TextEffect(){
		float lastTime = time / 3 + TitleDirector.START_TIME;
		
		addPointText.GetComponent<Text>().text = "+" + ((int)time*10);
		addPointText.SetActive(true);
		addTimeText.GetComponent<Text>().text = "+" + (lastTime - time).ToString("F1");
		addTimeText.SetActive(true);
		
		while(addPointText.GetComponent<Text>().color.a > 0){
			addPointText.GetComponent<Text>().color = new Color(addPointText.GetComponent<Text>().color.r, addPointText.GetComponent<Text>().color.g, addPointText.GetComponent<Text>().color.b, addPointText.GetComponent<Text>().color.a - Time.deltaTime/2);
			addTimeText.GetComponent<Text>().color = new Color(addTimeText.GetComponent<Text>().color.r, addTimeText.GetComponent<Text>().color.g, addTimeText.GetComponent<Text>().color.b, addTimeText.GetComponent<Text>().color.a - Time.deltaTime/2);
			
			yield return null;
		}
		
		addPointText.SetActive(false);
		addTimeText.SetActive(false);
	}
	
	public static void ShareToTwitter(string textToDisplay, string language)
	{
		// Both values are URL-escaped before being joined into the query string.
		Application.OpenURL( TWITTER_ADDRESS + "?text=" + WWW.EscapeURL(textToDisplay) + "&lang=" + WWW.EscapeURL(language));
	}
}
