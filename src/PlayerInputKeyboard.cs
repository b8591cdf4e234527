/*
 * Reads keyboard and mouse each frame to move and turn the player through a CharacterController,
 * to open or close the minion card list, and to start a wild encounter when called from outside.
 * The cursor lock acts as the switch: while it is None, input is still read but no movement or
 * rotation is applied.
 */
using UnityEngine;

public class PlayerInputKeyboard : MonoBehaviour
{
	[SerializeField]
	Camera playerCamera;
	[SerializeField]
	private CharacterController characterController;
	[SerializeField]
	float moveSpeed = 6.0f;
	[SerializeField]
	float jumpSpeed = 8.0f;
	[SerializeField]
	float gravity = 20.0f;
	[SerializeField]
	float yRotationSpeed = 2.0f;
	[SerializeField] private Trainer playerTrainer;
	[SerializeField] private CombatController combatController;
	[SerializeField] private UIMinionCardListView uiMinionCardListView;
	[SerializeField] private PlayerCombatControls playerCombatControls;
	public PlayerCombatControls PlayerCombatControls => playerCombatControls;

	private Vector3 moveDirection = Vector3.zero;
	float yRotation;

	void Start()
	{
		Cursor.lockState = CursorLockMode.Locked;
		this.uiMinionCardListView.Hide();
	}

	/// <summary>
	/// Locks the cursor on any focus change, gained or lost.
	/// </summary>
	void OnApplicationFocus(bool focus)
	{
		Cursor.lockState = CursorLockMode.Locked;
	}

	void Update()
	{
		if (Input.GetKeyUp(KeyCode.I))
		{
			// Unlocking here also stops the movement and rotation below.
			this.uiMinionCardListView.Show(playerTrainer.Minions, true);
			Cursor.lockState = CursorLockMode.None;
		}

		if (Input.GetKeyUp(KeyCode.Escape) && !Application.isEditor)
		{
			Cursor.lockState = CursorLockMode.Locked;
			this.uiMinionCardListView.Hide();
		}

		if (Input.GetKeyUp(KeyCode.S))
		{
			Cursor.lockState = CursorLockMode.Locked;
			this.uiMinionCardListView.Hide();
		}

		if (characterController.isGrounded)
		{
			// Horizontal input is rebuilt only on the ground, so in the air the last grounded
			// velocity carries on.
			moveDirection = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
			moveDirection = transform.TransformDirection(moveDirection);
			moveDirection *= moveSpeed;
			if (Input.GetButton("Jump"))
				moveDirection.y = jumpSpeed;
		}
		// Gravity builds on y every frame, about 0.33 per frame at 60 fps with gravity 20, until
		// grounding rebuilds the vector.
		moveDirection.y -= gravity * Time.deltaTime;

		if (characterController == null || Cursor.lockState == CursorLockMode.None)
		{
			return;
		}
		characterController.Move(moveDirection * Time.deltaTime);
		Rotate();
	}

	/// <summary>
	/// yRotation starts from the transform's yaw each frame. The camera moves up and down only while the right
	/// mouse button is held, the wheel moves it along its forward axis, and then it looks back at
	/// the player.
	/// </summary>
	void Rotate()
	{
		//rotate player x-axis
		yRotation = transform.eulerAngles.y + (yRotationSpeed * Input.GetAxis("Mouse X"));
		transform.eulerAngles = new Vector3(0, yRotation, 0);

		//rotate camera y-axis
		float scroll = Input.GetAxis("Mouse Y")*0.25f;
		if (!Input.GetMouseButton(1))
		{
			scroll = 0;
		}
		this.playerCamera.transform.Translate(new Vector3(0,scroll,Input.GetAxis("Mouse ScrollWheel")));
		this.playerCamera.transform.LookAt(transform.position);
	}

	public void Encounter(MinionData data)
	{
		var combatant = new PlayerCombatant(playerTrainer, this.PlayerCombatControls, 0);
		var wildEncounter = new SingleRandomEncounter(data);
		combatController.InitialiseCombat(combatant, wildEncounter);
	}
}
