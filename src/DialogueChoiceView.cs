/*
 * Button wrapper that reports its stored index through OnChoiceSelected when clicked; each
 * Initialise call adds another listener.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogueChoiceView : MonoBehaviour 
{
	[SerializeField]
	Button choice;

	int choiceIndex;
	public System.Action<int> OnChoiceSelected;

	public void Initialise(int choiceIndex)
	{
		this.choiceIndex = choiceIndex;
		choice.onClick.AddListener(ChoiceClickHandler);
	}

	public void ChoiceClickHandler()
	{
		if(OnChoiceSelected != null)
			OnChoiceSelected(choiceIndex);
	}
}
