using UnityEngine;
using UnityEngine.UI;

public class NewProfileViewController : BaseViewController
{
    [SerializeField] private Button createProfileButton;
    [SerializeField] private InputField nameInputField;
    [SerializeField] private MenuViewController menuViewController;

    private void Awake()
    {
        createProfileButton.onClick.AddListener(CreateProfileButtonClicked);
    }

    private void CreateProfileButtonClicked()
    {
        var profiles = ProfileLoader.LoadProfiles();
        Profile profile = new Profile();
        // Ids are count plus one, e.g. three saved profiles give id 4.
        profile.id = profiles.Count + 1;
        profile.name = nameInputField.text;
        profile.playTime = 0;
        profiles.Add(profile);
        // Saved before the menu rebuilds, since Initialise reloads profiles from storage.
        ProfileLoader.SaveProfiles(profiles);
        Hide();
        menuViewController.Initialise();
        menuViewController.Show();
    }
}
