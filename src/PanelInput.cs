/*
 * Turns touch buttons and steering into smoothed inputs. The "ControlType" preference picks either
 * accelerometer tilt or a SteeringWheel's angle for carSteerInput. Gas and brake presses reset
 * ramp values that Update uses as Lerp weights to produce _isGas and _isBreake.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelInput : MonoBehaviour {

	public bool isGas=false;//gaz verirken
	public bool isBreake=false;//fren yaparken
	public float _isGas=0;//hareketi takip edecek deger gazda,-1 ile 1 arasinda
	public float _isBreake=0;//hareketi takip edecek deger frende,-1 ile 1 arasinda

	public GameObject[] ControlPanelObj;

	public float steerInput;
	public Sprite[] gearSprite;
	public int isGear;

	public Image gearImage;
	public Text t;
	public float carSteerInput;

	public float tParamGas=1;
	public float tParamBreake=1;

	float speed=0.5f;

	void Start()
	{
		// Starting at -1 means gearButton flips the gear to 1 and shows gearSprite[0].
		isGear = -1;
		gearButton ();
		checkControlPanel ();

		// The level label is written only when GameInit.gameCount is not 1.
		if (GameInit.gameCount != 1) {
			t.text = "Level " + (GameObject.Find ("Game").GetComponent<GameScript> ().levelCount + 1);
		}

	
	}

	public void checkControlPanel()
	{
		if (PlayerPrefsX.GetBool ("ControlType", true)) {
			ControlPanelObj [1].SetActive (true);
			ControlPanelObj [0].SetActive (false);

		} else {
			ControlPanelObj [0].SetActive (true);
			ControlPanelObj [1].SetActive (false);
	
		}
	}

	void Update()
	{
		if (PlayerPrefsX.GetBool ("ControlType", true)) {
			carSteerInput = Input.acceleration.x;
			
		}
		else
		{
			
			// The wheel angle becomes a fraction of its maximum. For example, 45 out of 90 gives
			// 0.5.
			carSteerInput = GetComponent<SteeringWheel>().GetAngle() / GetComponent<SteeringWheel>().maximumSteeringAngle;
			
		}

		// The gas weight rises by 0.5 per second and the brake weight by 2 per second (speed * 4).
		if (tParamGas < 1) {
			tParamGas +=Time.deltaTime*speed;	

		}
		if (tParamBreake < 1) {
			tParamBreake +=Time.deltaTime*speed*4;	

		}

		if (isGas) {
			_isGas = Mathf.Lerp (_isGas, 1, tParamGas);
			// Lerp clamps its weight to 0 through 1. While the gas is held, the brake value
			// reaches 0 once tParamGas is 0.2 or more.
			_isBreake = Mathf.Lerp (1,0,tParamGas*5);

		} else {
			_isGas = Mathf.Lerp (1,0, tParamGas);
			if (isBreake) {
				_isBreake = Mathf.Lerp (0, 1,tParamBreake);
			} else {
				_isBreake = Mathf.Lerp (1,0, tParamBreake);
			}
		}
	}

	public void gasPressed(bool _press)
	{

		isGas = _press;
		if (isGas) {
			tParamGas = 1;
		} else {
			tParamGas = 1;
		}
	}

	public void gearButton()
	{
		isGear = -1 * isGear;
		if (isGear == -1) {
			gearImage.sprite = gearSprite [1];

		} else {
			gearImage.sprite = gearSprite [0];
		}

	}

	public void breakPressed(bool _press)
	{
		
		isBreake = _press;
		if (isBreake) {
			// Setting the weight to 0 makes _isBreake climb from 0 to 1 over about half a second.
			tParamBreake = 0;
		} else {
			tParamBreake = 1;
		}
	}
}
