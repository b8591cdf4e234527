/*
 * Runs the profile menu. Initialise loads saved profiles through ProfileLoader and spawns one
 * ProfileView per profile, wiring that view's select and delete callbacks back here. Deleting a
 * profile removes it from storage and rebuilds the list. Selecting one stores it on the
 * PersistentData object and loads the World scene. The new-profile button hides this panel and
 * shows NewProfileViewController, which later calls Initialise and Show here.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MenuViewController : BaseViewController
{
    [SerializeField] private Button newProfileButton;
    [SerializeField] private ProfileView profileView;
    [SerializeField] private RectTransform profileViewPanel;
    [SerializeField] private NewProfileViewController newProfileViewController;

    [SerializeField] private List<Profile> profiles = new List<Profile>();

    private List<ProfileView> profileViews = new List<ProfileView>();

    private void Awake()
    {
        newProfileButton.onClick.AddListener(OnNewProfileClicked);
        Initialise();

        Show();
    }

    public void Initialise()
    {
        // Existing rows are destroyed first, so a repeated Initialise after a delete or a new
        // profile does not leave duplicate rows.
        Clear();
        profiles = ProfileLoader.LoadProfiles();
        foreach (var profile in profiles)
        {
            ProfileView view = Instantiate(profileView, profileViewPanel);
            view.Initialise(profile);
            view.OnProfileSelected = OnProfileSelected;
            view.OnProfileDeleted = OnProfileDeleted;
            profileViews.Add(view);
        }
    }

    private void OnProfileDeleted(Profile profile)
    {
        ProfileLoader.DeleteProfile(profile);
        profiles.Remove(profile);
        Initialise();
    }

    public void Clear()
    {
        foreach (var profileView in profileViews)
        {
            Destroy(profileView.gameObject);
        }
        profileViews.Clear();
    }

    private void OnNewProfileClicked()
    {
        Hide();
        newProfileViewController.Show();
    }

    private void OnProfileSelected(Profile profile)
    {
        var data = FindObjectOfType<PersistentData>();
        data.CurrentProfile = profile;
        UnityEngine.SceneManagement.SceneManager.LoadScene("World");
    }

}
