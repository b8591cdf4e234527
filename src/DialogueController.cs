/*
 * Shows queued Dialogue lines in a panel one at a time, typing each out and waiting for Continue
 * before taking the next. Update drives it all: it dequeues when nothing is current, advances the
 * current line, enables Continue once the text is complete, and hides the panel when the queue
 * runs dry. Show and Hide trade the cursor lock, remembering the mode from before the panel
 * opened.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class DialogueController : MonoBehaviour 
{
	[SerializeField]
	CanvasGroup group;
	[SerializeField]
	Text text;
	[SerializeField]
	Button continueButton;

	Queue<Dialogue> dialogueQueue = new Queue<Dialogue>();


	public void AddDialogue(Dialogue dialogue)
	{
		dialogueQueue.Enqueue(dialogue);
	}

	Dialogue currentDialogue;
	/// <summary>
	/// Makes Show record previousLockMode only when the panel first opens, not for each queued
	/// line, when the mode would already be None.
	/// </summary>
	bool isShowing;

	CursorLockMode previousLockMode;

	/// <summary>
	/// This runs every frame once a dialogue's text is complete, so the old listener is removed
	/// before it is added again.
	/// </summary>
	void ShowContinue()
	{
		continueButton.interactable = true;
		continueButton.onClick.RemoveAllListeners();
		continueButton.onClick.AddListener(ContinueClicked);
	}

	void ContinueClicked()
	{
		continueButton.interactable = false;
		continueButton.onClick.RemoveAllListeners();
		// Clearing this lets the next Update dequeue the next line or hide the panel.
		this.currentDialogue = null;
	}

	void Update () 
	{
		//debug code
		if(Input.GetKeyUp(KeyCode.Q))
		{
			AddDialogue(new Dialogue("Welcome to the world of Elontrias!"));
			AddDialogue(new Dialogue("Today is a great day."));
			AddDialogue(new Dialogue(" The king has started a tournament, to collect the new and strange creatures!", true));
		}
		//debug code

		if(dialogueQueue.Count > 0 && currentDialogue == null)
		{
			Show();
			currentDialogue = dialogueQueue.Dequeue();
		}

		if(currentDialogue != null)
		{
			// MoveNext is also false during the opening delay, so Continue waits for the whole text.
			if(!currentDialogue.MoveNext(Time.deltaTime) && currentDialogue.currentText == currentDialogue.text)
			{
				ShowContinue();
			}
			text.text = currentDialogue.currentText;
		}
		else
		{
			// Runs every idle frame; the cursor lock is restored only on the first of them.
			Hide();
		}
	}

	void Show()
	{
		if(!isShowing)
		{
			isShowing = true;
			Debug.Log("Previous Lock Mode Pre-set: " + previousLockMode);
			previousLockMode = Cursor.lockState;
			Debug.Log("Previous Lock Mode Set: " + previousLockMode);

		}
		Cursor.lockState = CursorLockMode.None;
		Debug.Log("Changing from " + previousLockMode + " to " + Cursor.lockState);
		group.alpha = 1;
		group.blocksRaycasts = true;
	}

	void Hide()
	{
		if(isShowing)
		{
			Debug.Log("Changing from " + Cursor.lockState + " to " + previousLockMode);
			Cursor.lockState = previousLockMode;
		}
		isShowing = false;
		group.alpha = 0;
		group.blocksRaycasts = false;
	}
}
