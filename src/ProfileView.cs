/*
 * Shows one row of the profile menu: it displays a profile's name and passes select and delete
 * clicks to the owner's callbacks, with that profile as the argument.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProfileView : MonoBehaviour
{
    private Profile currentProfile;

    [SerializeField] private Text profileName;
    [SerializeField] private Button selectProfileButton;
    [SerializeField] private Button deleteProfileButton;

    public System.Action<Profile> OnProfileSelected;
    public System.Action<Profile> OnProfileDeleted;

    public void Initialise(Profile profile)
    {
        // A null profile returns early, so the row keeps whatever name and listeners it already
        // had.
        if(profile == null)
        {
            return;
        }
        currentProfile = profile;
        profileName.text = currentProfile.name;
        // Listeners are cleared before adding, so reinitialising the row doesn't make one click
        // fire a callback twice.
        selectProfileButton.onClick.RemoveAllListeners();
        deleteProfileButton.onClick.RemoveAllListeners();
        deleteProfileButton.onClick.AddListener(DeleteProfileButtonClicked);
        selectProfileButton.onClick.AddListener(SelectProfileButtonClicked);
    }

    private void DeleteProfileButtonClicked()
    {
        OnProfileDeleted?.Invoke(currentProfile);
    }

    private void SelectProfileButtonClicked()
    {
        OnProfileSelected?.Invoke(currentProfile);
    }
}
