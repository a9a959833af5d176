/*
 * Drives the in-game panels and the end-of-level reward. gameLayoutActive maps a layout number to
 * a set of active panels: 0 is game, 1 is pause, 2 is settings, 3 is finish and 4 is lose. It also
 * sets Time.timeScale, turns the car sounds on or off and advances a stored counter that calls
 * Reklam.reklamGoster when it reaches its limit. Update maps Escape to a layout, with a cooldown
 * between presses. Layout 3 calls finishPanelPopulate, which works out time, damage and unlock
 * coins from GameScript and LevelAttb.LevelDif and saves the results to PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameUI : MonoBehaviour
{
	public Text levelTimeText;
	public GameObject finishPanel;
	public GameObject LosePanel;
	public GameObject PausePanel;
	public GameObject SeetingsPanel;
	public GameObject GamePanel;
	public GameObject LoadingPanel;
	public PanelInput pi;
	public FinishPanelUI _finishPanelUI;

	bool isPopulate;

	public float _timeSpawn=1;

	int tempLayout=-1;

	public void setLevelTimeText(string _txt)
	{
		if (levelTimeText) {
			levelTimeText.text = _txt;
		}
	}

	public Text getLevelTimeText()
	{
		return levelTimeText;
	}

	void Start()
	{
		Time.timeScale = 1;

		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		GameObject.Find ("Reklam").GetComponent<Reklam> ().removeBanner ();
		GameObject.Find ("Reklam").GetComponent<Reklam> ().ShowBanner ();
	
	}

	void Update ()
	{
		// The cooldown uses unscaled time because the panels set timeScale to 0.001. In scaled
		// time, one second would take about 1000 real seconds.
		if (_timeSpawn > 0) {
			_timeSpawn -= Time.unscaledDeltaTime;
		} else {
			if (Input.GetKeyDown (KeyCode.Escape)) {
				if (finishPanel.activeSelf || LosePanel.activeSelf) {
					// No branch handles 5, so the panels stay as they are. tempLayout and the ad
					// counter still change.
					gameLayoutActive (5);
				} else if (SeetingsPanel.activeSelf) {
					gameLayoutActive (1);//ayarlar  
				} else if (PausePanel.activeSelf) {
					gameLayoutActive (0);
				} else if (GamePanel.activeSelf) {
					
					gameLayoutActive (1);

				}
				// Each handled press blocks Escape for the next 2 real seconds.
				_timeSpawn = 2;
			}

		}
	}
	void finishPanelPopulate()
	{
		
			// isPopulate makes sure coins and unlocks are applied only once for this instance.
			if (!isPopulate) {

			isPopulate = true;

			int _levelCount = GetComponent<GameScript> ().levelCount;

			_finishPanelUI.LevelFinishCount.text = "Level " + (_levelCount + 1);

			// The elapsed time is startTime minus the remaining levelTime. For example, 120 minus
			// 80 gives 40 seconds.
			float _gCompltTime = GetComponent<GameScript>().startTime- GetComponent<GameScript>().levelTime;

			float _gLevelDurTime = GetComponent<GameScript>().levelTime;

			int carCount = PlayerPrefs.GetInt ("DefaultCarCount", 0);
			//panel populate

			bool []levels = PlayerPrefsX.GetBoolArray ("LevelHold" + carCount, false, 29);
			bool []levelsFist = PlayerPrefsX.GetBoolArray ("LevelHold", false, 29);

			float _timeDif=1;

			if (_levelCount < LevelAttb.LevelDif.Length) {
				_timeDif=LevelAttb.LevelDif [_levelCount];
			}


			// Time coins are ceil((remaining*12 - elapsed*5) * dif * 2). With 80 seconds left, 40
			// elapsed and dif 1, that is (960 - 200) * 2 = 1520.
			int _zamanSonucCoin = Mathf.CeilToInt(((_gLevelDurTime * 12) -(_gCompltTime * 5)) * _timeDif * 2);

			_finishPanelUI.TimeCount.text = FormatTime (_gCompltTime);
			_finishPanelUI.TimeCoin.text = _zamanSonucCoin.ToString();

			//Car Damage	

			float _maxCarDamage = GetComponent<GameScript> ().carMaxDamage;//Araba maximum maliyeti
			float _carDamage = GetComponent<GameScript> ().carDamage;// sonuç maliyet
			// Clamping the damage below the maximum keeps the percentage at 100 or less.
			if (_carDamage >=_maxCarDamage) {
				_carDamage = _maxCarDamage-0.1f;
			}


			int uyguDamage = Mathf.CeilToInt (100 * _carDamage / _maxCarDamage);

			_finishPanelUI.DamageCount.text =uyguDamage.ToString();

			float _finalDamge = (uyguDamage / 100f); 

			// The damage penalty is ceil(4000 * dif * damageFraction). For example, 50% damage at
			// dif 1 costs 2000.
			int _takipCoin = Mathf.CeilToInt (400*10*_timeDif *  _finalDamge);

			_finishPanelUI.DamageCoint.text = "-" + _takipCoin;

			//Finish Panel


			int _nextLevelOpenCoin = 0;
			// The per-car array holds 29 entries, so this guard keeps index _levelCount + 1 within
			// 28.
			if (_levelCount < (levels.Length - 1)) {

				// If the next level is already unlocked there is no bonus. Otherwise a bonus of
				// ceil(5000 * dif) is shown and the unlock is saved under this car's key.
				if (levels [_levelCount + 1]) {
					_nextLevelOpenCoin = 0;
					_finishPanelUI.LevelOpenCoin.transform.parent.gameObject.SetActive (false);

				} else {
					_nextLevelOpenCoin = Mathf.CeilToInt (5000*_timeDif);
					_finishPanelUI.LevelOpenCoin.transform.parent.gameObject.SetActive (true);
					_finishPanelUI.LevelOpenCoin.text = _nextLevelOpenCoin.ToString ();
					levels [_levelCount + 1] = true;
					PlayerPrefsX.SetBoolArray ("LevelHold" + carCount, levels);
				}

			}

			// The shared "LevelHold" array, which has no car suffix, also records the level just
			// finished.
			if (!levelsFist [_levelCount]) {
				levelsFist [_levelCount] = true;
				PlayerPrefsX.SetBoolArray ("LevelHold", levelsFist);
			}

			// The total is time coins plus the unlock bonus minus the damage penalty. It can be
			// negative, in which case it is shown in red.
			int _anaHardSon = _zamanSonucCoin + _nextLevelOpenCoin - _takipCoin;

			if (_anaHardSon > 0) {
				_finishPanelUI.TotalCoin.text = _anaHardSon.ToString ();
				_finishPanelUI.TotalCoin.color = Color.white;
			} else {
				_finishPanelUI.TotalCoin.text = _anaHardSon.ToString ();
				_finishPanelUI.TotalCoin.color = Color.red;
			}

			int totalCoins = PlayerPrefs.GetInt ("totalCoin", 0);
			totalCoins += _anaHardSon;
			// The negative total is still shown, but the saved coin balance never goes below zero.
			if (totalCoins < 0)
				totalCoins = 0;
			PlayerPrefs.SetInt ("totalCoin", totalCoins);


			GameObject.Find ("Reklam").GetComponent<Reklam> ().removeBanner ();
		}
	}

	/// <summary>
	/// Enables or disables every AudioSource in GameScript.carsounds together.
	/// </summary>
	public void CarSoundOpenOrClose(bool _type)
	{
		if( GetComponent<GameScript>().carsounds.Length>0 ){

			for(int i=0;i< GetComponent<GameScript>().carsounds.Length;i++){
				GetComponent<GameScript>().carsounds[i].enabled=_type;
			}	
		}

	}

	public void gameLayoutActive(int _layout)
	{

		// The first call only records its layout. tempLayout then equals _layout, so that call
		// falls through to the else branch and changes no panels.
		if (tempLayout == -1)
			tempLayout = _layout;
		
		if (tempLayout != _layout) {
			tempLayout = _layout;
			if (_layout == 0) {
				GamePanel.SetActive (true);
				CarSoundOpenOrClose (true);
				LosePanel.SetActive (false);
				finishPanel.SetActive (false);
				PausePanel.SetActive (false);
				SeetingsPanel.SetActive (false);
				LoadingPanel.SetActive (false);
				Time.timeScale = 1;

			} else if (_layout == 1) {
				
				GamePanel.SetActive (false);
				CarSoundOpenOrClose (false);
				LosePanel.SetActive (false);
				finishPanel.SetActive (false);
				PausePanel.SetActive (true);
				// Pause and settings share PausePanel and differ only in whether its child 1 is
				// shown.
				PausePanel.transform.GetChild (1).gameObject.SetActive (true);
				SeetingsPanel.SetActive (false);
				LoadingPanel.SetActive (false);
				// The paused layouts slow time to 0.001 rather than stopping it completely.
				Time.timeScale = 0.001f;

			} else if (_layout == 2) {
				
				GamePanel.SetActive (false);
				CarSoundOpenOrClose (false);
				LosePanel.SetActive (false);
				finishPanel.SetActive (false);
				PausePanel.SetActive (true);
				PausePanel.transform.GetChild (1).gameObject.SetActive (false);
				SeetingsPanel.SetActive (true);
				LoadingPanel.SetActive (false);
				Time.timeScale = 0.001f;

			} else if (_layout == 3) {
				
				GamePanel.SetActive (false);
				CarSoundOpenOrClose (false);
				LosePanel.SetActive (false);
				finishPanelPopulate ();
				finishPanel.SetActive (true);
				LoadingPanel.SetActive (false);
				PausePanel.SetActive (false);
				SeetingsPanel.SetActive (false);
				Time.timeScale = 0.001f;

			} else if (_layout == 4) {
				
				GamePanel.SetActive (false);
				CarSoundOpenOrClose (false);
				LosePanel.SetActive (true);
				finishPanel.SetActive (false);
				PausePanel.SetActive (false);
				LoadingPanel.SetActive (false);
				SeetingsPanel.SetActive (false);
				Time.timeScale = 0.001f;

			}
			// Every accepted layout change increments this saved counter. Once it reaches
			// GameInit.ReklamGosterilecekSiklik, reklamGoster is called and the counter resets to
			// 0.
			int _reklamSiklikHesaplama =  PlayerPrefs.GetInt ("ReklamGosterilecekSiklik", 0);
			_reklamSiklikHesaplama++;
			PlayerPrefs.SetInt ("ReklamGosterilecekSiklik", _reklamSiklikHesaplama);
			if (_reklamSiklikHesaplama >= GameInit.ReklamGosterilecekSiklik) {
				print ("Reklam Göster...");
					GameObject.Find ("Reklam").GetComponent<Reklam> ().reklamGoster ();

				PlayerPrefs.SetInt ("ReklamGosterilecekSiklik", 0);
			}

		} else {
			print ("!!!+Tekrar panel yüklemesi yapılıyor");
		}
	}



	/// <summary>
	/// The cast applies to _time before the division, so fractions are truncated. For example, 75.6
	/// gives minutes 1 and seconds 15, which formats as "01:15".
	/// </summary>
	public string FormatTime(float _time)
	{
		int minutes = (int) _time / 60;
		int seconds = (int) _time % 60;

		string _txtTime = string.Empty;
		if (minutes < 10) {
			_txtTime = "0" + minutes.ToString()+":";
		} else {
			_txtTime = minutes.ToString()+":";
		}

		if (seconds < 10) {
			_txtTime =_txtTime+"0" + seconds.ToString();
		} else {
			_txtTime += seconds.ToString();
		}

		return _txtTime;
	}
}
