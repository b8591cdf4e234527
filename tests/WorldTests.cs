/*
 * Plays the World scene through Game.Play, which creates and selects a profile, and checks it with
 * axis, key, click, touch and wait commands. The checks cover movement, the camera and the cursor
 * lock, saving with Control+A and restoring on the next select, the inventory, wild minion
 * spawning, the heal post, dialogue and choices. Positions and times are checked against ranges or
 * to three decimals, because they come from frame-by-frame movement. Objects are found by name,
 * and the Nth object shown with that name is found by number.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WorldTests
{
    [Fact]
    public void PlayTimeCountsAndControlASavesWhereThePlayerIs()
    {
        using var game = new Game().Play();
        // The player walks, turns and then waits, so the saved position and rotation are both
        // non-zero.
        game.Run("axis Vertical 1", "wait 1", "axis Mouse X 10", "axis Vertical 0", "axis Mouse X 0", "wait 2");
        game.Run("key LeftControl A");
        var player = game.Get<Transform>("Player");
        var saved = ProfileLoader.LoadProfiles().Single();
        // The waits add up to about three seconds of play.
        Assert.InRange(saved.playTime, 2, 3);
        Assert.Equal(player.position.z, saved.worldPosition.z);
        Assert.NotEqual(0, saved.worldRotation.y);
        Assert.Equal(player.rotation.y, saved.worldRotation.y);

        game.Restart();
        game.Run("click Select", "wait 0.1");
        // Selecting again after Restart reads the saved file, so the player appears where it was
        // saved.
        Assert.Equal(saved.worldPosition.z, game.Get<Transform>("Player").position.z, 3);
        Assert.Equal(saved.worldRotation.y, game.Get<Transform>("Player").rotation.y, 3);
    }

    [Fact]
    public void AxesWalkJumpTurnAndMoveTheCameraWhileTheCursorIsLocked()
    {
        using var game = new Game().Play();
        var player = game.Get<Transform>("Player");
        var camera = game.Get<Transform>("Main Camera");
        game.Run("axis Vertical 1", "wait 1", "axis Vertical 0");
        // One second at full forward input moves the player about six units.
        Assert.InRange(player.position.z, 5.8f, 6.3f);

        game.Run("hold Space", "wait 0.2", "release Space");
        // Holding jump for 0.2 seconds lifts the player above 1, and after another second it is
        // back on the ground.
        Assert.True(player.position.y > 1);
        game.Run("wait 1");
        Assert.Equal(0, player.position.y);

        game.Run("axis Mouse X 1", "wait 0.5", "axis Mouse X 0");
        Assert.NotEqual(0, player.rotation.y);

        var cameraHeight = camera.position.y;
        game.Run("axis Mouse Y 1", "wait 0.5");
        // Mouse Y alone does not move the camera.
        Assert.Equal(cameraHeight, camera.position.y);
        game.Run("hold Mouse1", "wait 0.5", "release Mouse1", "axis Mouse Y 0");
        // It raises the camera only while Mouse1 is held.
        Assert.True(camera.position.y > cameraHeight);
        var cameraDistance = Vector3.Distance(camera.position, player.position);
        game.Run("axis Mouse ScrollWheel 1", "axis Mouse ScrollWheel 0");
        // One unit of scroll moves the camera one unit closer to the player.
        Assert.Equal(cameraDistance - 1, Vector3.Distance(camera.position, player.position), 3);

        game.Run("key I", "axis Vertical 1", "wait 1");
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.InRange(player.position.z, 5.8f, 6.3f);
    }

    [Fact]
    public void InventoryShowsACardPerTeamMinionAndHides()
    {
        using var game = new Game().Play();
        // Adds Pebblet from data-service id 3, next to the starting Voltpup, so the team has two
        // minions.
        game.Trainer.CaptureMinion(Object.FindObjectOfType<MinionDataService>().GetMinion(3));
        game.Run("key I");
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.Equal(2, game.Count("MinionCard(Clone)"));
        Assert.Equal("Voltpup", game.Get<UIMinionCardView>("MinionCard(Clone)").GetComponentInChildren<Text>().text);
        Assert.Equal("Voltpup", game.Get<Image>("Sprite").sprite.name);
        game.Run("click MinionCard(Clone) 2");
        // After the second card is clicked, the first card shows Pebblet.
        Assert.Equal("Pebblet", game.Get<UIMinionCardView>("MinionCard(Clone)").GetComponentInChildren<Text>().text);

        foreach (var close in new[] { "key S", "key Escape", "click Close" })
        {
            game.Run(close);
            Assert.DoesNotContain("CardList", game.Show());
            Assert.Equal(close.StartsWith("key") ? CursorLockMode.Locked : CursorLockMode.None, Cursor.lockState);
            game.Run("key I");
        }
    }

    [Fact]
    public void WildMinionsWanderAndTheSpawnerAddsThemOutOfSightUpToItsMaximum()
    {
        using var game = new Game().Play();
        // The wild minion placed in the scene must move within five seconds.
        var wild = game.Get<Transform>("WildMinion").position;
        game.Run("wait 5");
        Assert.NotEqual(wild, game.Get<Transform>("WildMinion").position);

        var camera = Camera.main;
        game.Run("wait 9.9");
        var first = game.Get<Minion>("Minion(Clone)");
        var view = camera.WorldToViewportPoint(first.transform.position);
        // The first spawn is behind the camera or outside the 0 to 1 viewport.
        Assert.True(view.z <= 0 || view.x < 0 || view.x > 1 || view.y < 0 || view.y > 1);

        game.Run("wait 30");
        // After 30 more seconds there are still only two spawns, the maximum.
        Assert.Equal(2, game.Count("Minion(Clone)"));
        for (int n = 1; n <= 2; n++)
        {
            var data = game.Get<Minion>("Minion(Clone)", n).Data;
            // The level range depends on the species: Emberkit spawns at 3 to 5, and the others at
            // 4 to 6.
            Assert.InRange(data.level, data.minionName == "Emberkit" ? 3 : 4, data.minionName == "Emberkit" ? 5 : 6);
            var position = game.Get<Transform>("Minion(Clone)", n).position;
            Assert.InRange(position.x, -10, 10);
            Assert.InRange(position.z, -40, -20);
        }

        game.Run("touch Player Minion(Clone)", "wait 0.1");
        // Touching a spawned minion removes it and opens the Arena.
        Assert.Equal(1, game.Count("Minion(Clone)"));
        Assert.Contains("Arena", game.Show());
        game.Run("wait 10");
        // The spawner refills the free place within ten seconds.
        Assert.Equal(2, game.Count("Minion(Clone)"));
    }

    [Fact]
    public void HealPostHealsTheTeamAndFadesWithDistance()
    {
        using var game = new Game().Play();
        game.Trainer.CaptureMinion(Object.FindObjectOfType<MinionDataService>().GetMinion(3));
        game.Trainer.Minions.ForEach(m => m.health = 1);
        game.Run("touch Player HealPost");
        Assert.All(game.Trainer.Minions, m => Assert.Equal(m.maxHealth, m.health));

        var material = game.Get<MeshRenderer>("HealPost").sharedMaterial;
        // Next to the player the post's alpha is 0.7, at (10, 0, 30) it is 0.5, and at (10, 0, 60)
        // it is 0.
        Assert.Equal(0.7f, material.color.a, 3);
        game.Get<Transform>("Player").position = new Vector3(10, 0, 30);
        game.Run("wait 0.1");
        Assert.Equal(0.5f, material.color.a, 3);
        game.Get<Transform>("Player").position = new Vector3(10, 0, 60);
        game.Run("wait 0.1");
        Assert.Equal(0, material.color.a);
    }

    [Fact]
    public void DialogueTypesOutEachLineAndRestoresTheCursor()
    {
        using var game = new Game().Play();
        // The newline makes the match the Dialogue object itself, not DialogueText or
        // DialogueChoices.
        Assert.DoesNotContain("Dialogue\n", game.Show());
        // Continue clicked before the line shows skips nothing.
        game.Run("key Q", "wait 0.4", "click Continue");
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.Equal("", game.Get<Text>("DialogueText").text);
        const string line = "Welcome to the world of Elontrias!";
        game.Run("wait 0.2");
        Assert.StartsWith(game.Get<Text>("DialogueText").text, line);
        // Part way through, the text is a proper, non-empty prefix of the line.
        Assert.InRange(game.Get<Text>("DialogueText").text.Length, 1, line.Length - 1);
        game.Run("wait 1");
        Assert.Equal(line, game.Get<Text>("DialogueText").text);
        game.Run("click Continue", "wait 1");
        Assert.Equal("Today is a great day.", game.Get<Text>("DialogueText").text);
        // Continue on the last line closes the dialogue and locks the cursor again.
        game.Run("click Continue", "wait 2", "click Continue");
        Assert.DoesNotContain("DialogueText", game.Show());
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
    }

    [Fact]
    public void ChoicesShowOneButtonPerLabelAndCallBackWithTheIndex()
    {
        using var game = new Game().Play();
        var picked = new List<string>();
        var choices = Object.FindObjectOfType<DialogueChoiceController>();
        choices.ShowChoice(new ChoiceData("Stay", (System.Action<int>)(i => picked.Add("stay " + i)), "Go", (System.Action<int>)(i => picked.Add("go " + i))));
        game.Run("wait 0.1");
        // One button per label, in the given order, each with its label as a child.
        Assert.Contains("DialogueChoices\n  Choice(Clone) [button]\n    Label \"Stay\"\n  Choice(Clone) [button]\n    Label \"Go\"\n", game.Show());
        game.Run("click Choice(Clone) 2");
        // The second button calls back with index 1, because indexes count from 0.
        Assert.Equal(new[] { "go 1" }, picked);
        Assert.Equal(0, game.Count("Choice(Clone)"));
    }

    [Fact]
    public void StoryFlagsAreSavedWithTheProfile()
    {
        using var game = new Game().Play();
        Object.FindObjectOfType<PersistentData>().CurrentProfile.storyData.SetBool("metKing", true);
        game.Run("key LeftControl A");
        // Control+A saves the current profile's story flags along with it.
        Assert.True(ProfileLoader.LoadProfiles().Single().storyData.GetBool("metKing"));
    }

    [Fact]
    public void InstantiateOnDestroyPutsItsPrefabsWhereItsObjectWas()
    {
        using var game = new Game().Play();
        var prefab = new GameObject("Spark");
        // Registers the object as a prefab so that clones of it are named "Spark(Clone)".
        Engine.Prefab(prefab);
        var crate = new GameObject("Crate");
        crate.transform.position = new Vector3(4, 0, 2);
        Game.Set(crate.AddComponent<InstantiateOnDestroy>(), "instantiateOnDestroy", new List<GameObject> { prefab, prefab });
        Object.Destroy(crate);
        game.Run("wait 0.1");
        Assert.Equal(0, game.Count("Crate"));
        Assert.Equal(2, game.Count("Spark(Clone)"));
        // Each listed prefab is cloned once, so two entries give two sparks, all at the crate's
        // position.
        Assert.Equal(new Vector3(4, 0, 2), game.Get<Transform>("Spark(Clone)").position);
    }
}
