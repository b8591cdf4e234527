using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Receives the label and callback pairs built by ChoiceData through ShowChoice.
/// </summary>
public class DialogueChoiceController : MonoBehaviour 
{
	[SerializeField]
	DialogueChoiceView dialogueChoicePrefab;

	List<DialogueChoiceView> choiceViews = new List<DialogueChoiceView>();

	/// <summary>
	/// One view per label, in order, replacing any shown before; picking one removes them all and
	/// calls that label's callback with its index.
	/// </summary>
	public void ShowChoice(ChoiceData choiceData)
	{
		ClearChoices();
		foreach (var choice in choiceData.Choices)
		{
			var view = Instantiate(dialogueChoicePrefab, transform, false);
			view.GetComponentInChildren<Text>().text = choice.Key;
			var callback = choice.Value;
			view.OnChoiceSelected = index => { ClearChoices(); callback(index); };
			view.Initialise(choiceViews.Count);
			choiceViews.Add(view);
		}
	}

	void ClearChoices()
	{
		foreach (var view in choiceViews)
			Destroy(view.gameObject);
		choiceViews.Clear();
	}
}
