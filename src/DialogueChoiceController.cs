using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Receives the label and callback pairs built by ChoiceData through ShowChoice.
/// </summary>
public class DialogueChoiceController : MonoBehaviour 
{
	DialogueChoiceView dialogueChoicePrefab;

	public void ShowChoice(ChoiceData choiceData)
	{
	}
}
