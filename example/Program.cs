// The start: plays the engine's part, a frame per input line, and prints the screen.
using System;
using UnityEngine;
using UnityEngine.Experimental.Rendering.HDPipeline;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    /// <summary>
    /// Set only by Level, so they stay null until the Paint scene is first built and are replaced
    /// on each rebuild. Step reads them to print that scene's state.
    /// </summary>
    static Shooting gun;
    static PauseManager pause;
    static GameModeToggle modeToggle;
    static Image fade;

    public static void Main()
    {
        Start();
        // Each input line gives one printed line. The loop ends at end of input, or once
        // Application.Quit has been called during a frame.
        for (string line; !Application.quitRequested && (line = Console.ReadLine()) != null;) Console.WriteLine(Step(line));
    }

    public static void Start() => Engine.Boot(("Title", Title), ("Paint", Level), ("Finished", Finished));

    // The pause menu's buttons work only while it shows.
    public static string Step(string line)
    {
        var word = line.Split(' ');
        // Read before the key press and the frame, so resume, finish and spectate see the menu as
        // the previous frame left it. Before Paint exists, pause is null and this is false.
        bool menuShows = pause?.pausedMenu.activeInHierarchy == true;
        switch (word[0])
        {
            case "click": Input.Press(KeyCode.Mouse0); break;
            case "space": Input.Press(KeyCode.Space); break;
            case "esc": Input.Press(KeyCode.Escape); break;
            case "wait":
                // Runs n minus one frames here and the last one at the shared Engine.Frame below.
                // For example, wait 1 gives round(1 / 0.02) = 50, so 49 frames run here plus one,
                // and Time.time moves on by 1.
                for (var n = Math.Round(float.Parse(word[1]) / Time.deltaTime); n > 1; n--) Engine.Frame();
                break;
            case "move" when modeToggle != null: modeToggle.player.transform.position = V(float.Parse(word[1]), float.Parse(word[2]), float.Parse(word[3])); break;
            case "resume" when menuShows: pause.PauseToggle(); break;
            case "finish" when menuShows: modeToggle.sceneSwitch.FinishedPaintLevel(); break;
            case "spectate" when menuShows: modeToggle.SpectatorMode(); break;
        }
        // Every line, an empty or unknown one included, advances at least this one frame.
        Engine.Frame();
        var screen = $"{SceneManager.current} t={Time.time:F2} cursor={Cursor.visible}";
        if (SceneManager.current == "Paint")
            screen += $" menu={pause.pausedMenu.activeSelf} player={modeToggle.player.activeSelf} gun={gun.paintColor} fade={fade.color.a:F2}";
        // Only active objects in the scene are found, so the blob and splat templates built in
        // Level are never listed.
        foreach (var blob in Object.FindObjectsOfType<PaintBlob>()) screen += $" blob{blob.transform.position} {blob.ren.material.GetColor("_BaseColor")}";
        foreach (var stain in Object.FindObjectsOfType<PaintStain>())
            screen += $" stain{stain.transform.position} {stain.projector.m_Material.name} {stain.projector.m_Material.GetColor("_BaseColor")}";
        foreach (var image in Object.FindObjectsOfType<RawImage>()) screen += $" image={image.texture?.width}x{image.texture?.height}";
        return screen;
    }

    static void Title() => Add<GoToGamePlay>("Title");

    // Materials and art are blank.
    static void Level()
    {
        Box("Floor", V(0, 0, 0), V(20, 0.1f, 20));
        Box("Wall", V(0, 2.5f, 10), V(20, 5, 0.2f));
        var player = Box("Player", V(0, 1, 0), V(1, 2, 1)).gameObject;
        // Passing true keeps the splat, like the blob below, out of the scene as a template that
        // Instantiate copies.
        var splat = new GameObject("Splat", true);
        var stain = splat.AddComponent<PaintStain>();
        (stain.projector, stain.splatMaterial) = (splat.AddComponent<DecalProjectorComponent>(), [new() { name = "Splat A" }, new() { name = "Splat B" }]);
        splat.AddComponent<PaintSplat>();
        var blob = Box("Blob", default, V(0.2f, 0.2f, 0.2f), true).gameObject;
        blob.AddComponent<Rigidbody>();
        var paint = blob.AddComponent<PaintBlob>();
        (paint.force, paint.upForce, paint.splater, paint.ren) = (500, 200, splat, blob.AddComponent<Renderer>());
        // An empty material; Renderer.material copies it on first use, so colours set through
        // material stay off this shared one.
        paint.ren.sharedMaterial = new();
        (pause = Add<PauseManager>("Pause")).pausedMenu = new GameObject("Pause Menu");
        pause.pausedMenu.SetActive(false);
        gun = Add<Shooting>("Gun");
        // The position is set after parenting, so the offset is kept relative to the player. With
        // the player at (0, 1, 0), the gun sits at local (0, 0.5, 0.8) and follows the player when
        // it moves.
        gun.transform.parent = player.transform;
        gun.transform.position = V(0, 1.5f, 0.8f);
        (gun.paintBlob, gun.paintColor, gun.pausedManager) = (blob, new Color(1, 1, 0), pause);
        Palette(-5, new Color(1, 0, 0));
        Palette(5, new Color(0, 0, 1));
        modeToggle = Add<GameModeToggle>("Mode");
        (modeToggle.player, modeToggle.sceneSwitch) = (player, Add<SceneSwitcherScript>("Scene Switch"));
        fade = Add<Image>("Fade");
        fade.gameObject.AddComponent<FadeIn>().fadeImage = fade;
        Add<Camera>("Camera").gameObject.AddComponent<ScreenShotManager>();
    }

    static void Finished()
    {
        var shot = Add<SetScreenShotImage>("Screen Shot");
        shot.displayImage = shot.gameObject.AddComponent<RawImage>();
        var cursor = Add<KeepCursor>("Cursor");
        cursor.sceneTransition = cursor.gameObject.AddComponent<SceneSwitcherScript>();
    }

    /// <summary>
    /// The object enters the scene before T is added, so T's OnEnable runs at once.
    /// </summary>
    static T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

    /// <summary>
    /// The Collider stub uses the object's scale as its box, so the scale given here is also the
    /// size it collides with.
    /// </summary>
    static Collider Box(string name, Vector3 position, Vector3 scale, bool prefab = false)
    {
        var box = new GameObject(name, prefab);
        (box.transform.position, box.transform.localScale) = (position, scale);
        return box.AddComponent<Collider>();
    }

    // Beside the line of fire, clear of the floor.
    static void Palette(float x, Color color)
    {
        var palette = Box("Palette", V(x, 1.1f, 0), V(2, 2, 1));
        palette.isTrigger = true;
        palette.gameObject.AddComponent<ColorTrigger>().palletColor = color;
    }

    static Vector3 V(float x, float y, float z) => new(x, y, z);
}
