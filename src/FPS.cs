/*
 * Shows a smoothed frame rate in an optional Text. Each frame the stored time moves 10% of the way
 * toward the latest frame time, so at a steady 60 fps it settles near 0.0167 s and shows about
 * 60.0.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPS : MonoBehaviour
{
	public Text TargetText;

	float deltaTime = 0.0f;
	Rect rect;
	float fps;
	
	void Start()
	{
		rect = new Rect(0, 0, 120, 50);
	}
	
    void Update()
    {
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
		fps = 1f/deltaTime;
		
        if (TargetText)
        	TargetText.text = string.Format("FPS: {0:F1}", fps);
    }
}
