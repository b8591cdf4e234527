/*
 * Drives the profile menu through the Game helper's commands and checks both the screen and the
 * files in the temporary Profiles folder. Profiles are either written straight through
 * ProfileLoader and then picked up by a restarted Host, or created with the NewProfile, Select and
 * Delete buttons. Row numbers from Game.Row pick which list entry a numbered click hits.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void MenuListsEverySavedProfileWithSelectAndDelete()
    {
        using var game = new Game();
        Assert.Equal(0, game.Count("ProfileView(Clone)"));
        // Saved before Restart, so the menu built by the new Host must read them from disk.
        ProfileLoader.SaveProfile(new Profile { id = 1, name = "Ash" });
        ProfileLoader.SaveProfile(new Profile { id = 2, name = "Misty" });
        game.Restart();
        Assert.True(game.Row("Ash") > 0 && game.Row("Misty") > 0);
        Assert.Equal(2, game.Count("Select"));
        Assert.Equal(2, game.Count("Delete"));
    }

    [Fact]
    public void NewProfileIsSavedAndListed()
    {
        using var game = new Game();
        game.Run("click NewProfile");
        Assert.DoesNotContain("MenuView", game.Show());
        Assert.Contains("NameInput", game.Show());
        game.Run("type NameInput Ash", "click Create");
        // The first profile is written under the file name "1" as JSON.
        var saved = JsonUtility.FromJson<Profile>(File.ReadAllText(Path.Combine(game.Folder, "Profiles", "1")));
        Assert.Equal("Ash", saved.name);
        Assert.Equal(1, game.Row("Ash"));
        Assert.DoesNotContain("NameInput", game.Show());

        // An empty name is accepted and still saved, under id 2.
        game.NewProfile("");
        Assert.Equal(2, game.Count("ProfileView(Clone)"));
        Assert.Equal("", JsonUtility.FromJson<Profile>(File.ReadAllText(Path.Combine(game.Folder, "Profiles", "2"))).name);
    }

    static Game TwoProfilesThenDeleteAsh()
    {
        var game = new Game();
        game.NewProfile("Ash");
        game.NewProfile("Misty");
        // Row turns the name into the 1-based list position that the numbered click uses.
        game.Run("click Delete " + game.Row("Ash"));
        return game;
    }

    [Fact]
    public void DeleteRemovesThatProfileOnly()
    {
        using var game = TwoProfilesThenDeleteAsh();
        Assert.Equal(0, game.Row("Ash"));
        Assert.Equal(1, game.Row("Misty"));
        // Only Misty's file "2" is left.
        Assert.Equal(new[] { "2" }, Directory.GetFiles(Path.Combine(game.Folder, "Profiles")).Select(Path.GetFileName));
    }

    [Fact]
    public void NewProfileAfterADeleteOverwritesNoOther()
    {
        using var game = TwoProfilesThenDeleteAsh();
        game.NewProfile("Brock");
        Assert.True(game.Row("Misty") > 0 && game.Row("Brock") > 0);
        // The new profile gets id 3, not the freed id 1 and not 2, so Misty's file is kept.
        Assert.Equal(new[] { "2", "3" }, Directory.GetFiles(Path.Combine(game.Folder, "Profiles")).Select(Path.GetFileName).OrderBy(f => f));
    }

    [Fact]
    public void SelectLoadsTheWorldWithThatProfile()
    {
        using var game = new Game();
        game.NewProfile("Ash");
        game.NewProfile("Misty");
        game.Run("click Select " + game.Row("Misty"));
        // The chosen profile becomes PersistentData's current profile before the World scene
        // loads.
        Assert.Equal("Misty", Object.FindObjectOfType<PersistentData>().CurrentProfile.name);
        Assert.DoesNotContain("MenuView", game.Show());
        Assert.Contains("Player", game.Show());
    }
}
