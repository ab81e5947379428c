/*
 * Opens the configured Url with Application.OpenURL when LetsGoToURL is called.
 */
using UnityEngine;

public class GoToUrl : MonoBehaviour 
{
	public string Url = "http://www.studio.example/newyear2016/images/Poster2016.png";
	
	public void LetsGoToURL() 
	{
		Application.OpenURL(Url);
	}
}
