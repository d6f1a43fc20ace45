using UnityEngine;

public class SceneFade : MonoBehaviour
{

	public Texture2D fadeOutTexture; // Texturen som bruges til at tegne gråt
	public float fadeSpeed = 0.8f; // the fading speed
	public bool FadeDone = false;

	private int drawDepth = -1000; // the textures order in the draw hierarchy
	/// <summary>
	/// Alpha starts at 1 with direction -1, so each scene opens fully covered and fades in.
	/// </summary>
	private float alpha = 1.0f;
	private int fadeDir = -1;

	void OnGUI()
	{
		//Et Farve låg tegnes langsomt så man fårm til at se transparents med alpha værdien
		alpha += fadeDir * fadeSpeed * Time.deltaTime;
		alpha = Mathf.Clamp01(alpha);

		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
		GUI.depth = drawDepth;
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeOutTexture);
		// Set on every GUI call, so it does not mark the end of a fade.
		FadeDone = true;
	}

	public float BeginFade(int direction)
	{
		fadeDir = direction;
		// Returns the speed only; the caller has to work out timing itself.
		return (fadeSpeed);
	}

	public void OnLevelWasLoaded()
	{
		BeginFade(-1);
	}
}
