/*
 * Runs the cutscenes shown through a separate camera and ends the game. setView turns that camera
 * on and moves it to the camPod mount. setupScene plays a character intro or a runner scene,
 * depending on the player's cutSceneId. showWin stages the victory with clapping figures,
 * messages, an achievement and a posted score, then loads the menu scene. Start caches the setup,
 * player and GUI components and reads the language and the stored location, so the other methods
 * must run after it. Update pushes the camera forward while doIntro is set and moves the runners
 * in cut scene 3.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityScript.Lang;

[System.Serializable]
public class introScript : MonoBehaviour
{

	public GameObject scene;
	public GameObject shadow;
	public GameObject cutSceneCam;
	public GameObject camPod;
	public AudioClip[] sounds;
	public AudioClip[] fxs;
	public GameObject fader;
	public GameObject man;
	public GameObject[] stars;
	public Animation[] starAnim;
	public Text pname;
	private playerScript playerScript;
	private GameObject starMan;
	private bool doIntro;
	private int starId;
	private setupScript setupSc;
	private guiScript guiScript;
	private GameObject[] runners;
	private GameObject bull;
	private string lang;
	/// <summary>
	/// Read from PlayerPrefs key "loc", defaulting to 0; a value of 1 switches the win scene's
	/// figures, title and achievement.
	/// </summary>
	private int location;
	private GameObject soc;

	public virtual void Start()
	{
		scene.SetActive(false);
		GameObject setupGo = GameObject.FindWithTag("setup");
		setupSc = (setupScript)setupGo.GetComponent(typeof(setupScript));
		GameObject playerGo = GameObject.Find("player");
		playerScript = playerGo.GetComponent<playerScript>();
		soc = GameObject.Find("SOC");
		GameObject gameGui = GameObject.Find("Gui");
		guiScript = gameGui.GetComponent<guiScript>();
		lang = Application.systemLanguage.ToString();
		location = PlayerPrefs.GetInt("loc", 0);
	}

	public virtual void setView()
	{
		cutSceneCam.GetComponent<Camera>().enabled = true;
		scene.SetActive(true);
		cutSceneCam.transform.position = camPod.transform.position;
		cutSceneCam.transform.rotation = camPod.transform.rotation;
	}

	public virtual IEnumerator showWin(GameObject b)
	{
		playerScript.gameState = "gameOver";
		GameObject ambient = GameObject.Find("ambient");
		ambient.GetComponent<AudioSource>().Stop();
		GameObject bullGo = GameObject.Find("bull");
		bullGo.GetComponent<AudioSource>().volume = 0f;
		setView();
		// This replaces the position setView copied from camPod, but the camPod rotation is kept.
		cutSceneCam.transform.position = new Vector3(1.5f, -4.5f, -0.3362f);
		bull = b;
		bull.GetComponent<Animation>().CrossFade("bull_win");
		bull.transform.position = shadow.transform.position;
		bull.transform.Rotate(0f, 90f, 0f);
		bull.GetComponent<AudioSource>().Stop();
		GameObject[] clappers = new GameObject[4];
		Vector3 pos = shadow.transform.position;
		pos.z += 0.5f;
		float offs = 0.5f;
		// Index into stars for the four clappers: stars[4] to stars[7] normally, or stars[0] to
		// stars[3] when location is 1, so stars needs at least eight entries outside location 1.
		int ctr = 4;
		if (location == 1)
		{
			ctr = 0;
		}
		for (int i = 0; i < 4; i++)
		{
			clappers[i] = (GameObject)UnityEngine.Object.Instantiate(stars[ctr], pos, Quaternion.identity);
			clappers[i].transform.Rotate(0f, 90f, 0f);
			Vector3 starPos = clappers[i].transform.position;
			// Each figure is pushed back along z by a growing offset: 0.5, 0.67, then 1.01 and
			// 1.18, because the gap after the second figure is doubled.
			starPos.z = starPos.z - offs;
			clappers[i].transform.position = starPos;
			offs += 0.17f;
			if (i == 1)
			{
				offs += 0.17f;
			}
			starPos = clappers[i].transform.position;
			starPos.y = starPos.y - 0.05f;
			clappers[i].transform.position = starPos;
			starPos = clappers[i].transform.position;
			starPos.x = starPos.x - 0.15f;
			clappers[i].transform.position = starPos;
			// The integer Range(1, 3) returns 1 or 2, so each clapper has even odds of either clap
			// clip. Range(1, 10) gives 1 to 9, so the clip speed runs from 1.1 to 1.9.
			if (UnityEngine.Random.Range(1, 3) == 1)
			{
				clappers[i].GetComponent<Animation>().CrossFade("man_clap");
				clappers[i].GetComponent<Animation>()["man_clap"].speed = 1f + UnityEngine.Random.Range(1, 10) * 0.1f;
			}
			else
			{
				clappers[i].GetComponent<Animation>().CrossFade("man_clap2");
				clappers[i].GetComponent<Animation>()["man_clap2"].speed = 1f + UnityEngine.Random.Range(1, 10) * 0.1f;
			}
			ctr++;
		}
		// Stops any pending Invoke calls on this component before the win sequence continues.
		CancelInvoke();
		yield return new WaitForSeconds(0.5f);
		GetComponent<AudioSource>().clip = fxs[3];
		GetComponent<AudioSource>().Play();
		GetComponent<AudioSource>().volume = 1f;
		yield return new WaitForSeconds(1.5f);
		// The stored location decides the title and the achievement id, and the system language the
		// wording.
		if (location == 1)
		{
			if (lang == "Spanish")
			{
				guiScript.showMessage("¡Eres el nuevo PRESIDENTE!");
			}
			else
			{
				guiScript.showMessage("You are the new president of Spain!");
			}
			GameObject googlePlay = GameObject.Find("GooglePlay Smash");
			if (setupSc.starMode)
			{
				googlePlay = GameObject.Find("GooglePlay Polit");
			}
			googlePlay.SendMessage("unlockAch", "YOUR_ACHIEVEMENT_ID_PRESIDENT");
		}
		else
		{
			if (lang != "Spanish")
			{
				guiScript.showMessage("You are the new World Leader!");
			}
			else
			{
				guiScript.showMessage("¡Nuevo líder mundial!");
			}
			GameObject googlePlay = GameObject.Find("GooglePlay Smash");
			if (setupSc.starMode)
			{
				googlePlay = GameObject.Find("GooglePlay Polit");
			}
			googlePlay.SendMessage("unlockAch", "YOUR_ACHIEVEMENT_ID_WORLD_LEADER");
		}
		submitScore(guiScript.timeFloat);
		yield return new WaitForSeconds(4f);
		guiScript.showMessage("Time " + guiScript.timeScore);
		yield return new WaitForSeconds(4f);
		// Resets the time scale before the menu scene loads.
		Time.timeScale = 1f;
		endGame();
	}

	public virtual IEnumerator setupScene(GameObject star)
	{
		// Once the game is over, intro requests are ignored so they cannot restart the cutscene
		// camera.
		if (playerScript.gameState == "gameOver")
		{
			yield break;
		}
		starId = setupSc.starId;
		starMan = star;
		starMan.transform.position = shadow.transform.position;
		starMan.transform.Rotate(0f, 90f, 0f);
		Time.timeScale = 1f;
		setView();
		// Keeps the camera creeping forward in Update until endScene clears the flag.
		doIntro = true;
		// Cut scene 0 plays the character's voice clip sounds[starId], then flashes the name.
		// WaitForSeconds uses scaled time, so at timeScale 0.2 the 0.5 s wait lasts 2.5 real
		// seconds.
		if (playerScript.cutSceneId == 0)
		{
			GetComponent<AudioSource>().clip = sounds[starId];
			GetComponent<AudioSource>().volume = 1f;
			GetComponent<AudioSource>().Play();
			yield return new WaitForSeconds(1.5f);
			pname.text = string.Empty;
			pname.text = starMan.name;
			GetComponent<AudioSource>().clip = fxs[1];
			GetComponent<AudioSource>().volume = 1f;
			GetComponent<AudioSource>().Play();
			cutSceneCam.transform.Translate(0f, 0.08f, 0.15f);
			Time.timeScale = 0.2f;
			yield return new WaitForSeconds(0.5f);
			pname.text = string.Empty;
			Time.timeScale = 1f;
		}
		// Cut scene 3 moves the star back, spawns runners and returns to the menu after 5 seconds.
		if (playerScript.cutSceneId == 3)
		{
			starMan.transform.Translate(0f, 0f, -0.65f);
			cutSceneCam.transform.Translate(0f, 0.05f, 0.25f);
			addRunners();
			GetComponent<AudioSource>().clip = fxs[0];
			GetComponent<AudioSource>().volume = 1f;
			GetComponent<AudioSource>().Play();
			yield return new WaitForSeconds(5f);
			endGame();
		}
	}

	public virtual void addRunners()
	{
		runners = new GameObject[3];
		for (int i = 0; i < runners.Length; i++)
		{
			runners[i] = (GameObject)UnityEngine.Object.Instantiate(man, shadow.transform.position, Quaternion.identity);
			// Each runner gets a random x shift between -0.4 and 0, and z offsets of -1, -0.8 and
			// -0.6 in world space.
			runners[i].transform.Translate(UnityEngine.Random.Range(-0.4f, 0f), 0f, -1f + i * 0.2f, Space.World);
		}
	}

	public virtual void Update()
	{
		if (doIntro)
		{
			cutSceneCam.transform.Translate(0f, 0f, 0.07f * Time.deltaTime);
		}
		// runners is only filled by addRunners. Speeds of 0.4, 0.6 and 0.8 units per second make
		// the runners that start further forward pull away.
		if (playerScript.cutSceneId == 3)
		{
			for (int i = 0; i < runners.Length; i++)
			{
				runners[i].transform.Translate(0f, 0f, (0.4f + i * 0.2f) * Time.deltaTime);
			}
		}
	}

	public virtual void endGame()
	{
		AudioListener.volume = 1f;
		Application.LoadLevel("menu2");
	}

	public virtual void endScene()
	{
		// Tells the GUI which state to return to: 1 after cut scene 2, otherwise 0. Then it stops
		// the camera drift, removes the star figure and silences the audio.
		if (playerScript.cutSceneId == 2)
		{
			guiScript.characterBack(1);
		}
		else
		{
			guiScript.characterBack(0);
		}
		doIntro = false;
		UnityEngine.Object.Destroy(starMan);
		GetComponent<AudioSource>().Stop();
	}

	public virtual void submitScore(float sc)
	{
		// In star mode the score goes to the "GooglePlay Polit" object, otherwise to "GooglePlay
		// Smash". showWin picks the achievement target the same way.
		GameObject googlePlay = GameObject.Find("GooglePlay Smash");
		if (setupSc.starMode)
		{
			googlePlay = GameObject.Find("GooglePlay Polit");
		}
		googlePlay.SendMessage("postScore", sc);
	}
}
