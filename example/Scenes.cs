/*
 * Builds the game's two scenes in code and plays input through them one second at a time. Register
 * gives SceneManager BuildTitle and BuildGame by name. On each load SceneManager clears every
 * object and then calls the builder, which makes objects with Make, Hidden, Box and Sounds and
 * wires the scripts' fields, listeners and starting enabled states. PlaySecond turns a line of
 * words into held axes and first-frame buttons and then steps the engine fifty times. Named reads
 * any object of the loaded scene back, hidden ones included.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds TitleScene and GameScene as the Unity editor held them: the objects, their places, the
/// fields and events wired in the inspector.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Layer index of the ground; scripts that raycast get it as the mask 1 &lt;&lt; 8 = 256.
    /// </summary>
    const int groundLayer = 8;

    public static void Register()
    {
        // Must run before LoadScene, which looks the builder up by name when it builds; an
        // unregistered name throws there.
        SceneManager.builders["TitleScene"] = BuildTitle;
        SceneManager.builders["GameScene"] = BuildGame;
    }

    /* The object of that name in the loaded scene, shown or hidden */
    public static GameObject Named(string name)
    {
        // Unlike GameObject.Find, inactive objects are searched too; the first of equal names
        // wins, and a missing name gives null.
        return Engine.objects.Find(o => o.name == name);
    }

    /// <summary>
    /// One second of play (50 frames). Horizontal, -Horizontal, Vertical, -Vertical hold that axis
    /// at +1 or -1; any other word is that button pressed on the first frame.
    /// </summary>
    public static void PlaySecond(string line)
    {
        // Axes are cleared each second, so a line without them stops the player. Engine.Step
        // clears buttons after every frame, so a button counts as pressed on the first frame only.
        Input.axes.Clear();
        foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            // Example: "-Vertical" trims to "Vertical", which differs from the word, so that axis
            // is held at -1; "Vertical" alone gives +1.
            string axis = word.TrimStart('-');
            if (axis == "Horizontal" || axis == "Vertical")
                Input.axes[axis] = word == axis ? 1 : -1;
            else
                Input.buttonsDown.Add(word);
        }
        // 50 frames of Time.deltaTime, 0.02 s each, make one second.
        for (int frame = 0; frame < 50; frame++)
        {
            Engine.Step();
        }
    }

    static void BuildTitle()
    {
        // Hidden from the start; the title test expects Submit to show it.
        GameObject mask = Hidden("TransitionMask");
        Make("GoAndPlay").AddComponent<GoAndPlay>().transitionMask = mask;
    }

    static void BuildGame()
    {
        // A 1000 by 1 by 1000 solid box centred at y -0.5, so its top face lies at y 0; its layer
        // puts it in the ground mask used below.
        GameObject ground = Box(Make("Ground", 0, -0.5f, 0), 1000, 1, 1000, false);
        ground.layer = groundLayer;

        LoseSequence loseSequence = Make("LoseSequence").AddComponent<LoseSequence>();
        loseSequence.loseCanvas = Hidden("LoseCanvas");
        Frozing frozing = Make("Frozing").AddComponent<Frozing>();
        frozing.timeToFreeze = 60;
        frozing.slider = Make("FreezeSlider").AddComponent<Slider>();
        frozing.slider.value = 1;
        frozing.frozenText = Hidden("FrozenText");
        // Both the cold and the player's movement start disabled; the notebook's close listener at
        // the end enables them together.
        frozing.enabled = false;

        GameObject player = Box(Make("Player", 0, 1, 0), 1, 2, 1, false);
        PlayerMovement movement = player.AddComponent<PlayerMovement>();
        // A child of the player with local offset (0, 0, -1.5), so it follows the player: a player
        // at (3, 1, -3) puts it at (3, 1, -4.5).
        movement.dogPosition = Make("DogSpot", 0, 0, -1.5f, player).transform;
        movement.frozing = frozing;
        movement.loseSequence = loseSequence;
        movement.enabled = false;

        GameObject dog = Box(Make("Doggo", 0, 1, -1.5f), 1, 1, 1, false);
        dog.AddComponent<NavMeshAgent>().speed = 5;
        DogAI dogAI = dog.AddComponent<DogAI>();
        dogAI.playerName = "Player";
        dogAI.animator = dog.AddComponent<Animator>();
        // A 16 by 4 by 16 trigger. A 1-wide box overlaps it while its centre is less than (16 + 1)
        // / 2 = 8.5 from the dog's centre on x and z.
        Box(Make("BarkCollider", parent: dog), 16, 4, 16, true).AddComponent<BarkCollider>().dogAI = dogAI;
        Box(Make("FoundCollider", parent: dog), 1, 2, 1, true).AddComponent<FoundCollider>().dogAI = dogAI;
        // Three barking sources and two sniffing sources sit on their own objects, and RandomAudio
        // picks among the sources of its object.
        dogAI.barkingAudio = Sounds(Make("Barking", parent: dog), 3).AddComponent<RandomAudio>();
        dogAI.sniffingAudio = Sounds(Make("Sniffing", parent: dog), 2).AddComponent<RandomAudio>();

        Box(Make("Clue", 12, 1, 0), 1, 1, 1, false).tag = "Clue";
        GameObject walker = Box(Make("Living", 22, 1, -8), 1, 2, 1, false);
        walker.tag = "Living";
        Living living = walker.AddComponent<Living>();
        living.agent = walker.AddComponent<NavMeshAgent>();
        living.agent.speed = 0.5f;
        // The same ground bit, 1 << 8 = 256, stored as a LayerMask.
        living.groundLayer = 1 << groundLayer;
        living.animator = walker.AddComponent<Animator>();

        GameObject buka = Box(Make("Buka", -50, 5, 0), 1, 2, 1, true);
        BukaMovement bukaMovement = buka.AddComponent<BukaMovement>();
        bukaMovement.agent = buka.AddComponent<NavMeshAgent>();
        bukaMovement.groundLayer = 1 << groundLayer;

        GameObject winCanvas = Hidden("WinCanvas");
        MissingScript missing = Box(Make("MissingPerson", 45, 1, 0), 2, 2, 2, true).AddComponent<MissingScript>();
        // The Canvas sits on the hidden WinCanvas object; the listener below shows that object
        // when the event fires.
        missing.winCanvas = winCanvas.AddComponent<Canvas>();
        missing.OnMissingWasFoundEvent = new MissingWasFound();
        missing.OnMissingWasFoundEvent.AddListener(() => winCanvas.SetActive(true));

        // A 2 by 4 by 4 trigger at x 6, with three sources for BranchesAudio to choose from.
        Sounds(Box(Make("Branches", 6, 1, 0), 2, 4, 4, true), 3).AddComponent<BranchesAudio>();

        Flag flag = Make("Flag", 3, 1, 5).AddComponent<Flag>();
        flag.number = 7;
        // A child text that the flag test expects to read 7.
        flag.numberText = Make("FlagNumber", parent: flag.gameObject).AddComponent<TMP_Text>();

        GameObject footprint = Make("Footprint", 2, 0, 0);
        // The footprint starts fully opaque, alpha 1, in its _BaseColor.
        footprint.AddComponent<Renderer>().material.SetColor("_BaseColor", new Color(1, 1, 1, 1));
        footprint.AddComponent<DisappearingTrace>();

        Make("_livingBirdsController").AddComponent<lb_BirdController>();
        Make("BirdsController").AddComponent<BirdsController>();

        // The notebook is a child of NotebookCanvas, so hiding the canvas also hides the notebook,
        // because activeInHierarchy follows the parent.
        GameObject notebookObject = Make("Notebook", parent: Make("NotebookCanvas"));
        notebookObject.AddComponent<AutoFlip>();
        Notebook notebook = notebookObject.AddComponent<Notebook>();
        notebook.pageAudio = Make("PageSound").AddComponent<AudioSource>();
        notebook.notebookcloseAudio = Make("NotebookCloseSound").AddComponent<AudioSource>();
        notebook.onNotebookClose = new OnNotebookClose();
        // Until the notebook closes, the player cannot move and the cold does not drain.
        notebook.onNotebookClose.AddListener(() => movement.enabled = frozing.enabled = true);
    }

    /// <summary>
    /// Sets parent before localPosition, so x, y and z are an offset from the parent, or the world
    /// position when there is no parent.
    /// </summary>
    static GameObject Make(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null)
    {
        GameObject made = new GameObject(name);
        made.transform.parent = parent?.transform;
        made.transform.localPosition = new Vector3(x, y, z);
        return made;
    }

    static GameObject Hidden(string name)
    {
        GameObject hidden = Make(name);
        hidden.SetActive(false);
        return hidden;
    }

    /// <summary>
    /// Adds one axis-aligned collider of the given full size, centred on the object, and returns
    /// the object so calls can chain.
    /// </summary>
    static GameObject Box(GameObject owner, float x, float y, float z, bool trigger)
    {
        Collider box = owner.AddComponent<Collider>();
        box.size = new Vector3(x, y, z);
        box.isTrigger = trigger;
        return owner;
    }

    /// <summary>
    /// Adds count audio sources to the object; each lasts 1 s by the stub's default length.
    /// </summary>
    static GameObject Sounds(GameObject owner, int count)
    {
        for (int i = 0; i < count; i++)
        {
            owner.AddComponent<AudioSource>();
        }
        return owner;
    }
}
