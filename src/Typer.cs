using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Types the level's briefing into its Text one letter at a time while enabled, then sets Go so
/// that Changetocanvas shows its small start button.
/// </summary>
public class Typer : MonoBehaviour {
	public static bool Go;
	public string message;
	public Text text;
	public float letterPause = 0.05f;
	float typing;
	int shown;

	void Start () {
		Go = false;
	}

	void Update () {
		if (shown == message.Length)
			return;
		typing += Time.deltaTime;
		if (typing < letterPause)
			return;
		typing -= letterPause;
		shown++;
		text.text = message.Substring (0, shown);
		if (shown == message.Length)
			Go = true;
	}
}
