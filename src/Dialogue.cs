/*
 * Holds one line of dialogue and reveals it a character at a time as MoveNext is fed frame times.
 */
using UnityEngine;
public class Dialogue 
{
	public string text;
	public string currentText;
	public int currentIndex = 0;
	public float timer = 0;
	public bool continues;

	public Dialogue(string text)
	{
		this.text = text;
		currentIndex = 0;
		currentText = string.Empty;
	}

	public Dialogue(string text, bool continues = false)
	{
		this.text = text;
		this.continues = continues;
		currentIndex= 0;
		currentText = string.Empty;
	}

	public bool MoveNext(float deltaTime)
	{
		timer += deltaTime;
		// After the first 0.5 s the timer is not reset until the text is done, so one character is
		// added per call; empty text adds none.
		if(timer > 0.5f)
		{
			if(currentText != text || currentIndex < text.Length)
			{
				currentText += text[currentIndex];
				currentIndex++;
				return true;
			}
			timer = 0;
		}
	
		return false;
	}

}
