/*
 * Checks the game end to end through Program.Step. The constructor boots a fresh game and points
 * persistentDataPath at a new temporary folder, which Dispose deletes, so each test starts on the
 * title with no screenshot saved. Most tests begin with wait 1.02, which is 51 frames: the title
 * lasts 50, and Paint is built at the end of the next one, so its scripts start on the following
 * line.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class GameTests : IDisposable
{
    readonly string shot;

    public GameTests()
    {
        shot = (Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName) + "/ScreenShot.png";
        Program.Start();
    }

    public void Dispose() => Directory.Delete(Application.persistentDataPath, true);

    static void Run(params string[] lines) => Array.ForEach(lines, line => Program.Step(line));

    static T[] All<T>() where T : Component => Object.FindObjectsOfType<T>();

    [Fact]
    public void TitleMovesOnAfterOneSecondNotBefore()
    {
        // Fifty frames leave the title showing; the fifty-first loads Paint.
        Run("wait 1");
        Assert.Equal("Title", SceneManager.current);
        Run("");
        Assert.Equal("Paint", SceneManager.current);
    }

    [Fact]
    public void FadeStartsBlackAndIsHalfClearAfterOneSecond()
    {
        Run("wait 1.02", "");
        Assert.Equal(new Color(0, 0, 0, 1), All<FadeIn>()[0].fadeImage.color);
        Run("wait 1");
        Assert.Equal(0.5f, All<FadeIn>()[0].fadeImage.color.a, 0.02f);
    }

    [Fact]
    public void BlobFliesOutAndUpFacingItsVelocityThenStainsTheWall()
    {
        // wait 0.2 runs ten frames after the click's frame.
        Run("wait 1.02", "click", "wait 0.2");
        var blob = All<PaintBlob>()[0];
        Assert.True(blob.transform.position.z > 2 && blob.transform.position.y > 1.5f);
        Assert.Equal(blob.GetComponent<Rigidbody>().velocity.normalized, blob.transform.forward);
        Run("wait 1");
        Assert.Empty(All<PaintBlob>());
        Assert.True(Assert.Single(All<PaintStain>()).transform.position.z > 9.7f);
    }

    [Fact]
    public void StainTakesOneOfItsMaterialsAndFadesForASecondThenWaitsASecond()
    {
        Run("wait 1.02", "click");
        while (All<PaintStain>().Length == 0) Run("");
        var stain = All<PaintStain>()[0];
        Assert.Equal(new Color(1, 1, 0), stain.projector.m_Material.GetColor("_BaseColor"));
        Color After(string wait) { Run(wait); return stain.projector.m_Material.GetColor("_BaseColor"); }
        // Samples the colour 1.3, 1.7 and 2.5 seconds after the stain appears. The checks expect
        // it to have changed by the first sample, to be held at the second and to be moving again
        // by the third.
        var (faded, waited, fadingAgain) = (After("wait 1.3"), After("wait 0.4"), After("wait 0.8"));
        Assert.Contains(stain.splatMaterial, m => m.name == stain.projector.m_Material.name);
        // The listed materials stay uncoloured, so the colour sits on a material that only shares
        // a name with one of them.
        Assert.All(stain.splatMaterial, m => Assert.Equal(new Color(), m.GetColor("_BaseColor")));
        Assert.NotEqual(new Color(), faded);
        Assert.Equal(faded, waited);
        Assert.NotEqual(waited, fadingAgain);
    }

    [Fact]
    public void PaletteSetsTheColourOfTheNextBlob()
    {
        // Moving the player to (-5, -0.3, -1) overlaps the red palette at (-5, 1.1, 0). The
        // centres differ by (0, 1.4, 1), within the half-size sums of (1.5, 2, 1).
        Run("wait 1.02", "move -5 -0.3 -1", "click", "");
        Assert.Equal(new Color(1, 0, 0), Assert.Single(All<PaintBlob>()).ren.material.GetColor("_BaseColor"));
    }

    [Fact]
    public void EscapePausesAndSilencesTheGunUntilEscapeOrResume()
    {
        var menu = () => All<PauseManager>()[0].pausedMenu.activeSelf;
        Run("wait 1.02", "esc", "click", "");
        Assert.True(menu() && Cursor.visible);
        Assert.Empty(All<PaintBlob>());
        Run("esc", "");
        Assert.False(menu() || Cursor.visible);
        // esc opens the menu on one line, and resume closes it on the next, since Step honours
        // resume only while the menu shows.
        Run("esc", "resume", "click", "");
        Assert.False(menu() || Cursor.visible);
        Assert.Single(All<PaintBlob>());
    }

    [Fact]
    public void TakesOneScreenShotPerRequest()
    {
        Run("wait 1.02", "");
        ScreenShotManager.Static_TakeScreenShot(64, 32);
        // The first frame after the request writes the file; the next frame writes none.
        Run("");
        Assert.True(File.Exists(shot));
        File.Delete(shot);
        Run("");
        Assert.False(File.Exists(shot));
    }

    [Fact]
    public void FinishSavesAScreenShotThatFinishedShowsKeepsTheCursorAndSpaceRestartsAfresh()
    {
        Run("wait 1.02", "click", "esc");
        var camera = All<Camera>()[0];
        Run("finish", "");
        Assert.Null(camera.targetTexture);
        var image = All<RawImage>()[0].texture;
        Assert.Equal((Screen.width, Screen.height), (image.width, image.height));
        // Hidden by hand, so the click shows whether the Finished scene brings the cursor back.
        Cursor.visible = false;
        Run("click");
        Assert.True(Cursor.visible);
        Run("space", "");
        Assert.Equal("Paint", SceneManager.current);
        Assert.Empty(All<PaintBlob>());
        Assert.False(All<PauseManager>()[0].isPaused);
    }

    [Fact]
    public void SpectatorModeTurnsThePlayerOffThenSpaceRestartsAndEscapeQuits()
    {
        Run("wait 1.02");
        var player = All<GameModeToggle>()[0].player;
        Run("space", "");
        Assert.True(player.activeInHierarchy);
        Run("esc", "spectate", "resume", "click", "");
        Assert.Empty(All<PaintBlob>());
        Run("space", "");
        Assert.True(All<GameModeToggle>()[0].player.activeInHierarchy && !player.activeInHierarchy);
        // After spectating, a second esc is expected to quit rather than pause.
        Run("esc", "spectate", "esc");
        Assert.True(Application.quitRequested);
    }
}
