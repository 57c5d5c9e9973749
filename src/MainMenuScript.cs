/*
 * Drives the main menu and the custom-settings menu. Every control handler writes its value
 * straight into the shared SettingsScript instance, which the game scripts read at start. Panels
 * sit in two layers, and a layer is switched by hiding all of its panels and showing one. Opening
 * the custom menu first copies the current settings into the controls. Update keeps the
 * rotation-speed and tile-delay sliders visible only while their feature is on.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenuScript : MonoBehaviour
{
	public GameObject playMenu;
	public GameObject customSettingsMenu;
 
	public GameObject menuSettingsPlayer;
	public GameObject menuSettingsGround;
	public GameObject menuSettingsObstacles;
	public GameObject menuSettingsStage;

	//Player Settings
	public GameObject sliderMaxNumJumps;
	public GameObject toggleCollisions;

	//Ground Settings
	public GameObject sliderTileSize;
	public GameObject toggleFallingTiles;
	public GameObject toggleRotation;
	public GameObject sliderRotSpeed;
	public GameObject sliderTileFallDelay;
	public GameObject sliderTileSpawnDelay;

	//Obstacle Settings
	public GameObject sliderHoleSize;
	public GameObject sliderSpawnDelay;

    // Start is called before the first frame update
    void Start(){
		hideMenus();
		showMenu(playMenu);
    }

    // Update is called once per frame
    void Update(){
		// Set every frame, not only at start, so the pointer stays free however this scene was
		// entered.
		Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
		// A rotation speed of 0 doubles as the rotation-off flag, so the speed slider hides
		// whenever rotation is off.
		if(SettingsScript.Instance.groundRotSpeed == 0){
			sliderRotSpeed.SetActive(false);
		}
		else{
			sliderRotSpeed.SetActive(true);
		}
		if(SettingsScript.Instance.fallingTiles){
			sliderTileFallDelay.SetActive(true);
			sliderTileSpawnDelay.SetActive(true);
		}
		else{
			sliderTileFallDelay.SetActive(false);
			sliderTileSpawnDelay.SetActive(false);
		}
    }
	
	public void PlayGame () {
		// Loads the scene one build index after this one, so the game scene must follow the menu
		// in the build order.
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }
	
	//Obstacle Settings
	

	public void SpawnSpeed(float value){
		SettingsScript.Instance.spawnSpeed = value;
    }

	public void HoleSize(float value){
		SettingsScript.Instance.holeSize = value;
    }

	public void ObstacleWidth(float value){
		SettingsScript.Instance.obstacleWidth = value;
	}

	//Ground Settings

	public void groundRotSpeed(bool value){
		// Turning rotation on always restarts it at 5 and moves the slider to match, rather than
		// restoring an earlier speed; turning it off stores 0, which Update reads as off.
		if(value){
			SettingsScript.Instance.groundRotSpeed = 5;
			sliderRotSpeed.GetComponent<Slider>().value = 5;
		}
		else{
			SettingsScript.Instance.groundRotSpeed = 0;
		}

    }

	public void groundRotSpeedSlider(float value){
		SettingsScript.Instance.groundRotSpeed = value;
    }

	//Player Settings
	public void MaxNumJumps(float value){
		// The cast truncates, so a fractional slider value such as 2.9 stores 2.
		SettingsScript.Instance.maxNumJumps = (int) value;
    }

	public void PlayerSpeed(float value){
		SettingsScript.Instance.playerSpeed = value;
    }

	public void Collisions(bool value){
		SettingsScript.Instance.collisionsToggle = value;
    }

	public void FallingTiles(bool value){
		SettingsScript.Instance.fallingTiles = value;
	}

	public void TileSpawnDelay(float value){
		SettingsScript.Instance.tileSpawnDelay = value;
	}

	public void TileFallDelay(float value){
		SettingsScript.Instance.tileFallDelay = value;
	}

	public void TileSize(float value){
		SettingsScript.Instance.tileSize = value;
    }

	public void buttonModeDefault(){
		// The preset number is passed to loadPreset; the controls only show the preset's values
		// when the custom menu is next opened, since updateUI runs only there.
		SettingsScript.Instance.loadPreset(0);
    }

	public void buttonModePreset1(){
		SettingsScript.Instance.loadPreset(1);
	}

	public void buttonModePreset2(){
		SettingsScript.Instance.loadPreset(2);
	}

	//Score mode
	public void scoreMode(float value){
		SettingsScript.Instance.scoreMode = (int) value;
	}
	
	//Buttons menu
	
	//Button custommenu single
	public void buttonCustomMenu(){
		// Both layers are hidden before the player panel and its container are shown, and updateUI
		// runs first so the panels open holding the current settings.
		hideMenus();
		hideSettingsMenus();
		updateUI();
		showMenu(menuSettingsPlayer);
		showMenu(customSettingsMenu);
	}

	//Button back
	public void buttonBack(){
		hideMenus();
		showMenu(playMenu);
	}

	//Button custommenusettings player
	public void buttonSettingsPlayer(){
		hideSettingsMenus();
		showMenu(menuSettingsPlayer);
    }
	//Button custommenusetting ground
	public void buttonSettingsGround(){
		hideSettingsMenus();
		showMenu(menuSettingsGround);
	}

	//Button custommenusettings obstacles 
	public void buttonSettingsObstacles(){
		hideSettingsMenus();
		showMenu(menuSettingsObstacles);
	}

	//Button custommenusettings stage
	public void buttonSettingsStage(){
		hideSettingsMenus();
		showMenu(menuSettingsStage);
	}
	
	//Hide menu slider utilities
	private void hideMenus(){
		playMenu.SetActive(false);
		customSettingsMenu.SetActive(false);

	}

	//Hide settings submenu slider utilities
	private void hideSettingsMenus(){
		menuSettingsPlayer.SetActive(false);
		menuSettingsGround.SetActive(false);
		menuSettingsObstacles.SetActive(false);
		menuSettingsStage.SetActive(false);	
	}

	private void showMenu(GameObject menu){
		menu.SetActive(true);
    }

	/// <summary>
	/// Unity fires a control's change event when its value or isOn is set, so any handler attached
	/// to these controls also runs with the copied value.
	/// </summary>
	private void updateUI(){
		//Player Settings
		sliderMaxNumJumps.GetComponent<Slider>().value = SettingsScript.Instance.maxNumJumps;
		toggleCollisions.GetComponent<Toggle>().isOn = SettingsScript.Instance.collisionsToggle;

		//Ground Settings
		sliderTileSize.GetComponent<Slider>().value = SettingsScript.Instance.tileSize;
		toggleFallingTiles.GetComponent<Toggle>().isOn = SettingsScript.Instance.fallingTiles;
		// Both branches copy the same speed; they differ only in the toggle, which is on whenever
		// the speed is nonzero.
		if(SettingsScript.Instance.groundRotSpeed==0){
			toggleRotation.GetComponent<Toggle>().isOn = false;
			sliderRotSpeed.GetComponent<Slider>().value = SettingsScript.Instance.groundRotSpeed;
		}
		else{
			toggleRotation.GetComponent<Toggle>().isOn = true;
			sliderRotSpeed.GetComponent<Slider>().value = SettingsScript.Instance.groundRotSpeed;
		}
		sliderTileFallDelay.GetComponent<Slider>().value = SettingsScript.Instance.tileFallDelay;
		sliderTileSpawnDelay.GetComponent<Slider>().value = SettingsScript.Instance.tileSpawnDelay;


		//Obstacle Settings
		sliderHoleSize.GetComponent<Slider>().value = SettingsScript.Instance.holeSize;
		sliderSpawnDelay.GetComponent<Slider>().value = SettingsScript.Instance.spawnSpeed;


	}
	
}
