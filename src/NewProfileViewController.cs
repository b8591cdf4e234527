/*
 * Creates a profile from the name field: it loads the saved list, appends an entry with playTime 0
 * and saves it, then hides itself and has the menu rebuild and reappear.
 */
using System.Linq;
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
        // One more than the highest saved id, so no saved profile's file is overwritten; 1 when none.
        profile.id = profiles.Select(p => p.id).DefaultIfEmpty(0).Max() + 1;
        profile.name = nameInputField.text;
        profile.playTime = 0;
        profiles.Add(profile);
        ProfileLoader.SaveProfiles(profiles);
        Hide();
        // Initialise reloads from storage, so the rebuilt list includes the profile just saved.
        menuViewController.Initialise();
        menuViewController.Show();
    }
}
