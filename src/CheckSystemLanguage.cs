/*
 * On start, additively loads the Russian UI scene when the system language is Russian, and the
 * English UI scene for any other language, on top of the current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CheckSystemLanguage : MonoBehaviour
{
	public string RussianUIScene = "rus";
	public string EnglishUIScene = "eng";

	// Use this for initialization
	void Start()
	{
		if (Application.systemLanguage == SystemLanguage.Russian)
			SceneManager.LoadScene(RussianUIScene, LoadSceneMode.Additive);
		else
			SceneManager.LoadScene(EnglishUIScene, LoadSceneMode.Additive);
	}
}
