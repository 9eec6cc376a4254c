/*
 * Checks level behaviour in Level1: the fight zone with its camera lock and spawn waves, the tower
 * that acts as ground only sometimes, camera follow and clamping, the HUD and best score, the
 * picture-in-picture camera, sound sources, the test spawner, and effects that time out.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    /// <summary>
    /// Only spawned copies carry the "(Clone)" suffix, so the Soldier placed in the level is left
    /// out of the count.
    /// </summary>
    static EnemyController[] Spawned()
    {
        return Object.FindObjectsOfType<EnemyController>().Where(e => e.name == "Soldier(Clone)").ToArray();
    }

    [Fact]
    public void FightZoneLocksTheCameraSpawnsThreeInWavesOfTwoAndIsWonWhenCleared()
    {
        Program.Load("Level1");
        Transform camera = Find("Main Camera").transform;
        Do("key F10");
        Teleport(28);
        // Walking right from x = 28 enters the fight zone, and the spawner's Open flag shows that
        // it has started.
        Do("axis Horizontal 1", "wait 0.3", "axis Horizontal 0");
        Assert.True(Get<Animator>("Spawner").GetBool("Open"));
        Do("wait 1");
        // The first wave brings two soldiers. Three seconds later the total reaches three, so the
        // last wave adds only one.
        Assert.Equal(2, Spawned().Length);
        Do("wait 3");
        Assert.Equal(3, Spawned().Length);
        // While the zone is active, the camera holds at x = 35.
        Assert.Equal(35, camera.position.x, 0);
        foreach (EnemyController enemy in Spawned()) enemy.Damage(1);
        // After all spawned soldiers die and about 3 s pass, the zone counts as won. The win panel
        // shows, the camera is released, and F10 goes back off.
        Do("wait 3.02", "key F10", "wait 1");
        Assert.True(GameHUD.Instance.Won);
        Assert.NotNull(Find("WinPanel"));
        Assert.True(camera.position.x < 34);
        // After the win, damage no longer kills the hero and Shoot fires nothing.
        Player.Damage(1);
        Do("wait 0.3", "click Shoot");
        Assert.True(Player.IsAlive);
        Assert.Null(Find("HeroBullet(Clone)"));
    }

    [Fact]
    public void TowerIsGroundOnlyWhileTheHeroIsAboveItAndNotRising()
    {
        Program.Load("Level1");
        GameObject tower = Find("Tower");
        Assert.Equal(LayerMask.NameToLayer("Tower"), tower.layer);
        // Dropping the hero from y = 4 above the tower lets him land on it at y = 3.25, because
        // the tower is switched to the Ground layer.
        Hero.transform.position = new Vector3(10, 4);
        Do("wait 1");
        Assert.Equal(LayerMask.NameToLayer("Ground"), tower.layer);
        Assert.Equal(3.25f, Hero.transform.position.y, 2);
        // A jump makes the hero rise, which puts the tower back on its own layer.
        Do("key K", "wait 0.04");
        Assert.Equal(LayerMask.NameToLayer("Tower"), tower.layer);
    }

    [Fact]
    public void CameraEasesAfterTheHeroWithinTheLevelBounds()
    {
        Program.Load("Level1");
        Transform camera = Find("Main Camera").transform;
        Hero.transform.position = new Vector3(20, 1);
        // After 0.5 s the camera is still between 5 and 19, so it eases toward x = 20 instead of
        // snapping there.
        Do("wait 0.5");
        Assert.InRange(camera.position.x, 5, 19);
        Do("wait 5");
        Assert.Equal(20, camera.position.x, 1);
        Hero.transform.position = new Vector3(-10, 1);
        // With the hero at x = -10, the camera stops at the level's left bound of x = 0, and its
        // height stays at 2.
        Do("wait 5");
        Assert.Equal(0, camera.position.x, 2);
        Assert.Equal(2, camera.position.y, 2);
        // Destroying the hero must leave the camera in place and raise no exception.
        Object.Destroy(Hero);
        Do("wait 0.04");
        Assert.Equal(0, camera.position.x, 2);
    }

    [Fact]
    public void HudShowsPointsLivesAndBombsAndKeepsTheBestScoreAtGameOver()
    {
        // A best score of 50 is set beforehand, so the 100 points from one soldier replace it at
        // game over.
        Common.BestScore = 50;
        Program.Load("Level1");
        Get<EnemyController>("Soldier").Damage(1);
        Assert.Equal("100", Get<UILabel>("Score").text);
        Assert.Equal("+100", Get<UILabel>("Points").text);
        Do("key L");
        Assert.Equal("9", Get<UILabel>("Bombs").text);
        GameManager.Instance.SetLife(1);
        Player.Damage(1);
        // With one life left, this death empties the life bar, and about 4 s later the game-over
        // panel appears.
        Assert.Equal(0, Get<UISprite>("LifeBar").fillAmount);
        Do("wait 4");
        Assert.Equal("Score 100\nBest 100", Get<UILabel>("GameOverPanelText").text);
        Assert.Equal(100, Common.BestScore);
    }

    [Fact]
    public void ViewportCameraFollowsItsMarkersAndTurnsOffWithoutThem()
    {
        Program.Load("Level1");
        Camera view = Get<Camera>("ViewportCamera");
        // The viewport rectangle and size come from the marker objects in the scene.
        Assert.Equal(0.725f, view.rect.x, 3);
        Assert.Equal(0.6f, view.rect.y, 3);
        Assert.Equal(0.225f, view.rect.width, 3);
        Assert.Equal(1.5f, view.orthographicSize, 3);
        // Without one of its markers, the viewport camera switches itself off on the next frame.
        Find("ViewTopLeft").SetActive(false);
        Do("wait 0.02");
        Assert.False(view.enabled);
    }

    [Fact]
    public void EffectsPlayOnTheirOwnSourcesAndMusicPlaysAndPauses()
    {
        Program.Load("Level1");
        GameObject sound = Find("CommonSound");
        CommonSound.PlayEffect("Fire_Hero");
        CommonSound.PlayEffect("Bomb_EX");
        // Each effect gets its own child AudioSource, so there are three sources: the original one
        // and two new ones. About 2 s later the extra ones are gone.
        Assert.Equal(3, sound.GetComponentsInChildren<AudioSource>().Length);
        Assert.Contains("sound: Sounds/Fire_Hero\nsound: Sounds/Bomb_EX", Output);
        Do("wait 2");
        Assert.Single(sound.GetComponentsInChildren<AudioSource>());
        CommonSound.PlayBackground("Level1");
        Assert.True(CommonSound.Instance.background.isPlaying && CommonSound.Instance.background.loop);
        Assert.Contains("sound: Sounds/Level1", Output);
        CommonSound.PauseBackground();
        Assert.False(CommonSound.Instance.background.isPlaying);
    }

    [Fact]
    public void TestSpawnerReplacesTheLastObjectWithTheNext()
    {
        Program.Load("Level1");
        // Each "key O" removes the last spawned object before it spawns the next one, going crate,
        // soldier, crate.
        Do("key O");
        Assert.Equal(new Vector3(3, 1), Find("Crate(Clone)").transform.position);
        Do("key O");
        Assert.Null(Find("Crate(Clone)"));
        Assert.NotNull(Find("Soldier(Clone)"));
        Do("key O");
        Assert.Null(Find("Soldier(Clone)"));
        Assert.NotNull(Find("Crate(Clone)"));
    }

    [Fact]
    public void EffectsRemoveThemselvesAfterTheirTimer()
    {
        Program.Load("Level1");
        // The muzzle flash is still there 0.08 s after the shot and gone by 0.12 s.
        Do("key J", "wait 0.08");
        Assert.NotNull(Find("MuzzleFlash(Clone)"));
        Do("wait 0.04");
        Assert.Null(Find("MuzzleFlash(Clone)"));
    }
}
