/*
 * Tracks play time and saves the player's place into the current profile held by PersistentData.
 */
using UnityEngine;

public class World : MonoBehaviour 
{
	private PersistentData persistentData;
	[SerializeField]
	private PlayerInputKeyboard playerInputKeyboard;

	private float timer = 0;
	
	void Start()
	{
		persistentData = Object.FindObjectOfType<PersistentData>();
		if(persistentData == null)
		{
			Debug.LogError("No persistent data found, no saving will occur.");
			return;
		}

		// A profile with zero play time keeps the scene's start position; CurrentProfile must
		// already be set.
		if(persistentData.CurrentProfile.playTime != 0)
		{
			playerInputKeyboard.gameObject.transform.SetPositionAndRotation(persistentData.CurrentProfile.worldPosition, persistentData.CurrentProfile.worldRotation);
		}
	}

	void Update()
	{
		if(persistentData == null)
			return;

		if(timer >= 1)
		{
			// Subtracting 1 keeps the remainder, so a 1.3 s frame adds one second and carries 0.3
			// forward.
			timer -= 1;
			persistentData.CurrentProfile.playTime += 1;
		}
		timer += Time.deltaTime;

		// Ctrl+A writes play time with the transform to disk.
		if(Input.GetKey(KeyCode.LeftControl) && Input.GetKeyDown(KeyCode.A))
		{
			persistentData.CurrentProfile.worldPosition = this.playerInputKeyboard.transform.position;
			persistentData.CurrentProfile.worldRotation = this.playerInputKeyboard.transform.rotation;
			ProfileLoader.SaveProfile(persistentData.CurrentProfile);
		}
	}
}
