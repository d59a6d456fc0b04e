/*
 * Every frame copies GameKeys.MAINCOLOR to this Text and sets the Shadow to PRIMERYCOLOR squared
 * and halved, so a channel of 0.8 becomes 0.32.
 */
using UnityEngine;
using UnityEngine.UI;

public class ThemeColorChanger : MonoBehaviour {

	Text text;
	Shadow shadow;

	void Start () {

		text = GetComponent<Text>();
		shadow = GetComponent<Shadow>();

		ChnageTheme();
	}

	void Update () {
		ChnageTheme();
	}

	void ChnageTheme()
	{
		if(text != null)
		{
			text.color = GameKeys.MAINCOLOR;
		}

		if(shadow != null)
		{
			shadow.effectColor = GameKeys.PRIMERYCOLOR*GameKeys.PRIMERYCOLOR/2f;
		}
	}
}
