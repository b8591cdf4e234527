/*
 * Builds a label-to-callback map from alternating arguments: label, callback, label, callback.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ChoiceData
{
	Dictionary<string, System.Action<int>> choiceData = new Dictionary<string, Action<int>>();

	public ChoiceData(params object[] choiceData)
	{
		if(choiceData.Length < 2)
		{
			return;
		}
		// A trailing unpaired argument is ignored; a repeated label makes Add throw.
		for(int i = 1; i < choiceData.Length; i+=2)
		{
			this.choiceData.Add((string)choiceData[i-1], (Action<int>)choiceData[i]);
		}
	}

	public Dictionary<string, System.Action<int>> Choices { get { return choiceData; } }
}
