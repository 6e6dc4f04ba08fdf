/*
 * Fades the logo in frame by frame, pauses half a second, then loads the Home scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SplashScreen : MonoBehaviour {
	public Image LogoImage;
	public float Speed = 1;
	// Use this for initialization
	void Start () {
		this.StartCoroutine("LogoEffect");
	}

	public IEnumerator LogoEffect(){
		while (LogoImage.color.a < 0.99f) {
			// Alpha climbs by Speed per second, so at Speed 1 a fade from alpha 0 lasts about one
			// second.
			LogoImage.color = LogoImage.color + new Color(0, 0, 0, Time.deltaTime * this.Speed);
			yield return new WaitForEndOfFrame();
		}
		yield return new WaitForSeconds (0.5f);
		this.GotoHomeScreen();
	}

	private void GotoHomeScreen(){
		SceneManager.LoadScene ("Home");
	}
}
