/*
 * Runs the menu and score overlay drawn on the MovieClipOverlayCameraBehaviour stage. Start builds
 * the UI, keeps play stopped until the start button is released, and has Chartboost cache and show
 * an interstitial. While the character is in play and hasn't lost, Update raises the score and
 * fades the guide clip in and out once. When the game-over trigger fires, Update saves a higher
 * best score to PlayerPrefs and reloads scene 0.
 */
using UnityEngine;

using pumpkin.text;
using pumpkin.display;
using pumpkin.events;
using ChartboostSDK;

public class MainMenu : MonoBehaviour {

	pumpkin.display.Stage myStage;
	pumpkin.display.MovieClip myUI;
	
	TextField txt;
	MovieClip title;
	MovieClip cover;
	MovieClip startBtn;
	MovieClip guides;
	
	GameObject mainChar;
	
	GameObject gameO;
	GameOverTrig gotrig;
	charMovement charMov;
	
	int score;
	int countSc;
	int bestScore;
	
	bool hasRecord;
	bool hasTuto;
	int countTuto;

	public Camera startCam;
	public Camera gameCam;

	// Use this for initialization
	void Start () {
		
		// Without the overlay instance there is no stage, so setup stops here and none of the
		// fields below are assigned.
		if (MovieClipOverlayCameraBehaviour.instance == null)
            return;
		
		myStage = MovieClipOverlayCameraBehaviour.instance.stage;
		
		mainChar = GameObject.Find("Char");
		charMov = mainChar.GetComponent<charMovement>();
		
		gameO = GameObject.Find("gameOverTrig");
		gotrig = gameO.GetComponent<GameOverTrig>();
		
		AddGameMenu();
		
		// Cache an interstitial ad so it is ready to be displayed whenever you want
		Chartboost.cacheInterstitial( CBLocation.MainMenu);
		// Show an interstitial ad
		Chartboost.showInterstitial( CBLocation.MainMenu );
	}
	
	// Update is called once per frame
	void Update () {
	
		if(charMov.isGame && !charMov.isLose) {
			countSc++;
			
			// countSc runs from 1 to 11, so the score goes up by one every 11 frames of play.
			if(countSc > 10) {
				countSc = 0;
				score++;
				txt.text = score.ToString() + "M";
			}
		}
		
		if(gotrig.isGameOver) {
			hasRecord = true;
			
			bestScore = PlayerPrefs.GetInt("BestScore");
			if(score > bestScore) {
				PlayerPrefs.SetInt("BestScore", score);
				bestScore = score;
			}
			
			Application.LoadLevel(0);
		}
		
		if(!hasTuto) {
			if(charMov.isGame && !charMov.isLose) {
				countTuto++;
				// Frames of play: at 30 the guide is shown at alpha 0; from 31 to 99 it gains 0.02
				// a frame; from 100 to 150 it holds; from 151 to 179 it loses 0.12 a frame; from
				// 181 it is hidden for good. Frame 180 changes nothing.
				if(countTuto == 30) {
					guides.visible = true;
					guides.alpha = 0.0f;
				}else if(countTuto > 30 && countTuto < 100) {
					guides.alpha += 0.02f;
				}else if(countTuto > 150 && countTuto < 180) {
					guides.alpha -= 0.12f;
				}else if(countTuto > 180) {
					guides.visible = false;
					guides.mouseEnabled = false;
					hasTuto = true;
				}
			}
		}
	}
	
	private void onEnterGenericBtn(CEvent evt) {
        MovieClip target = evt.currentTarget as MovieClip;
        target.scaleX = 1.2f;
        target.scaleY = 1.2f;
    }
 
    private void onExitGenericBtn(CEvent evt) {
        MovieClip target = evt.currentTarget as MovieClip;
        target.scaleX = 1.0f;
        target.scaleY = 1.0f;
    }
	
	private void onClickStartBtn(CEvent evt) {
		mainChar.transform.eulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
		startCam.camera.enabled = false;
		charMov.isGame = true;
		
		score = 0;
		
		HideMC(title);
		HideMC(startBtn);
		HideMC(cover);
	}
	
	private void AddGameMenu() {
		
		// The lookups below depend on child names inside this clip, and FixMCLoc and AddListener
		// must run after them because they use those fields.
		myUI = new MovieClip("Art/UI01.swf:All");
		myStage.addChild(myUI);
        txt = myUI.getChildByName("txt") as TextField;
		startBtn = myUI.getChildByName("startBtn") as MovieClip;
		title = myUI.getChildByName("title") as MovieClip;
		cover = myUI.getChildByName("cover") as MovieClip;
		guides = myUI.getChildByName("guides") as MovieClip;
		
		charMov.isGame = false;
		
		FixMCLoc();
		AddListener();
	}
	
	private void AddListener() {
		AddHoverBtnEvent(startBtn);
		// A release on the button runs both this handler and the scale reset added in
		// AddHoverBtnEvent.
		startBtn.addEventListener (MouseEvent.MOUSE_UP, onClickStartBtn);
	}
	
	private void AddHoverBtnEvent(MovieClip tar) {
		tar.addEventListener(MouseEvent.MOUSE_ENTER, onEnterGenericBtn);  
        tar.addEventListener(MouseEvent.MOUSE_DOWN, onEnterGenericBtn);
        tar.addEventListener(MouseEvent.MOUSE_LEAVE, onExitGenericBtn);
        tar.addEventListener(MouseEvent.MOUSE_UP, onExitGenericBtn);
	}
	
	private void FixMCLoc() {
		
		// Centers the field: on an 800-wide screen with a 100-wide field, x is 350. The stored
		// best score shows here until Update writes the running score.
		txt.x = Screen.width/2-txt.width/2;
		txt.y = 20.0f;
		int point = PlayerPrefs.GetInt("BestScore");
		txt.text = point.ToString() + "M";
		
		title.x = Screen.width/2;
		startBtn.x = Screen.width/2;
		
		title.visible = false;
		
		title.y = 50.0f+txt.height+50.0f;
		startBtn.y = Screen.height-startBtn.height-110.0f;
		
		HideMC(guides);
		guides.x = Screen.width/2;
		guides.y = txt.y+guides.height+40.0f;
	}
	
	private void HideMC(MovieClip tar) {
		tar.visible = false;
		tar.mouseEnabled = false;
		tar.mouseChildrenEnabled = false;
	}
	
	private void ShowMC(MovieClip tar) {
		tar.visible = true;
		tar.mouseEnabled = true;
		tar.mouseChildrenEnabled = true;
	}
}
