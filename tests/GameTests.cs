using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the example's GameScene through the Unity stand-in, keys set as a player would.
public class GameTests
{
    public GameTests()
    {
        Scenes.Register();
        Random.InitState(7);
        SceneManager.LoadScene("GameScene");
    }

    /// <summary>
    /// Goes through Named, so hidden objects are reached too; a missing name throws a
    /// NullReferenceException when GetComponent is called.
    /// </summary>
    static T Get<T>(string name) => Scenes.Named(name).GetComponent<T>();
    static bool Shown(string name) => Scenes.Named(name).activeInHierarchy;
    static DogAI Dog => Get<DogAI>("Doggo");
    static Vector3 Position(string name) => Scenes.Named(name).transform.position;

    static void Play(params string[] lines)
    {
        foreach (string line in lines)
            Scenes.PlaySecond(line);
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            Engine.Step();
    }

    [Fact]
    public void TitleSubmitShowsMaskAndLoadsGameFourSecondsLater()
    {
        SceneManager.LoadScene("TitleScene");
        Play("Submit", "", "");
        Assert.True(Shown("TransitionMask"));
        Frames(50);
        Assert.Equal("TitleScene", SceneManager.current);
        // Frame 201 of this test comes 200 frames, 4.00 s, after Submit on frame 1. A load asked
        // for during a frame runs only at that frame's end, so current changes only now.
        Frames(1);
        Assert.Equal("GameScene", SceneManager.current);
    }

    [Fact]
    public void NotebookTurnsPageThenJumpClosesIt()
    {
        Play("Horizontal");
        // PageSound lasts 1 s, so isPlaying here means it was played within the last second.
        Assert.True(Get<AudioSource>("PageSound").isPlaying);
        Play("Jump");
        Assert.Equal(1, Get<AutoFlip>("Notebook").currentPage);
        Assert.False(Shown("NotebookCanvas"));
        Assert.True(Get<PlayerMovement>("Player").enabled && Get<Frozing>("Frozing").enabled);
        Assert.True(Get<AudioSource>("NotebookCloseSound").isPlaying);
    }

    [Fact]
    public void PlayerWalksWithTheAxesAndKeepsTheDogSpotBeside()
    {
        PlayerMovement player = Get<PlayerMovement>("Player");
        // Jump closes the notebook. Then one second each of +x and -z at speed 3 moves the player
        // 3 × 0.02 × 50 = 3 along each axis, from (0, 1, 0) to (3, 1, -3).
        Play("Jump", "Horizontal", "-Vertical");
        Assert.True(player.IsMoving());
        Assert.Equal("(3.0, 1.0, -3.0)", Position("Player").ToString());
        Assert.Equal("(3.0, 1.0, -4.5)", player.GetDogPosition().ToString());
        Play("");
        // The empty line cleared the axes, so the last frame's move was zero.
        Assert.False(player.IsMoving());
    }

    [Fact]
    public void DogNoticesClueFindsItAndComesBackWhenPlayerNears()
    {
        // Two seconds of +x take the player to x 6, toward the clue at x 12.
        Play("Jump", "Horizontal", "Horizontal");
        Assert.Equal(DogState.Chasing, Dog.currentState);
        Assert.True(Get<Animator>("Doggo").GetFloat("speed") > 0);
        Play("");
        Assert.Equal(DogState.Found, Dog.currentState);
        Assert.Contains("Clue", Dog.foundedObjects);
        Play("Horizontal", "Horizontal");
        Assert.Equal(DogState.AtFoot, Dog.currentState);
    }

    [Fact]
    public void BukaSitsOnGroundChasesAndKillsOnTouch()
    {
        Frames(1);
        Assert.Equal(-0.01f, Position("Buka").y, 3);
        Play("");
        Assert.True(Position("Buka").x > -49);
        Scenes.Named("Buka").transform.position = new Vector3(-4, -0.01f, 0);
        Play("Jump", "", "", "");
        Assert.True(Shown("LoseCanvas"));
    }

    [Fact]
    public void ColdDrainsSliderThenFreezesAndKillsPlayer()
    {
        // With 2 s to freeze, one second should leave half. Precision 1 compares both values
        // rounded to one decimal, which leaves room for the frames before the notebook closes.
        Get<Frozing>("Frozing").timeToFreeze = 2;
        Play("Jump");
        Assert.Equal(0.5f, Get<Slider>("FreezeSlider").value, 1);
        Play("", "");
        Assert.True(Shown("FrozenText"));
        Play("Horizontal", "", "");
        // Die set isDead, and PlayerMovement.Update moves nothing after that, so the held axis
        // leaves the player at x 0.
        Assert.Equal(0, Position("Player").x);
        Assert.True(Shown("LoseCanvas"));
    }

    [Fact]
    public void LoseCanvasShowsTwoSecondsAfterDeath()
    {
        Frames(1);
        Get<PlayerMovement>("Player").Die();
        Frames(99);
        Assert.False(Shown("LoseCanvas"));
        // The 100th frame after Die comes 100 × 0.02 = 2.00 s later. Engine resumes a wait 0.001 s
        // early, so float rounding does not push it a frame late.
        Frames(1);
        Assert.True(Shown("LoseCanvas"));
    }

    [Fact]
    public void ReachingMissingPersonShowsWinCanvas()
    {
        // Five units left of the missing person's 2-wide box at x 45. After one second of +x the
        // player is at 43, where |45 - 43| = 2 is not below (1 + 2) / 2 = 1.5, so no overlap yet.
        // The next second carries the player into the box.
        Scenes.Named("Player").transform.position = new Vector3(40, 1, 0);
        Play("Jump", "Horizontal");
        Assert.False(Shown("WinCanvas"));
        Play("Horizontal");
        Assert.True(Shown("WinCanvas"));
    }

    [Fact]
    public void LivingWalksAwayOnTheGround()
    {
        Play("", "", "");
        Assert.Equal(0.2f, Position("Living").y, 3);
        Assert.True((Position("Living") - new Vector3(22, 0.2f, -8)).magnitude > 1);
        // After a pause it keeps its next walk point until it gets there.
        NavMeshAgent agent = Get<NavMeshAgent>("Living");
        while (agent.enabled)
            Frames(1);
        while (!agent.enabled)
            Frames(1);
        Vector3 destination = agent.destination;
        while (agent.enabled)
        {
            Frames(1);
            Assert.Equal(destination, agent.destination);
        }
    }

    [Fact]
    public void BranchesRustleWhenPlayerWalksIn()
    {
        // The Branches box is 2 wide at x 6, so the 1-wide player overlaps it only while |x - 6| <
        // 1.5. At x 3 after one second the player is short of it; the next second takes the player
        // to x 6.
        Play("Jump", "Horizontal");
        Assert.DoesNotContain(Get<BranchesAudio>("Branches").GetComponents<AudioSource>(), a => a.isPlaying);
        Play("Horizontal");
        Assert.Contains(Get<BranchesAudio>("Branches").GetComponents<AudioSource>(), a => a.isPlaying);
    }

    [Fact]
    public void BirdsControllerSpawnsTenBirds()
    {
        Frames(1);
        Transform controller = Scenes.Named("_livingBirdsController").transform;
        // Counts the direct children of the controller; the test expects ten birds, made by
        // SpawnAmount during the first frame.
        Assert.Equal(10, Engine.objects.Count(o => o.transform.parent == controller));
    }

    [Fact]
    public void FlagSwingsWithinBoundsAndShowsItsNumber()
    {
        // 700 frames, 14 s, of the flag's y angle. Rotate adds angles without wrapping, so the
        // swing shows as values from -4 to 4.
        float[] angles = Enumerable.Range(0, 700).Select(i => { Engine.Step(); return Scenes.Named("Flag").transform.eulerAngles.y; }).ToArray();
        Assert.InRange(angles.Min(), -4.1f, -3.9f);
        Assert.InRange(angles.Max(), 3.9f, 4.1f);
        Assert.Equal("7", Get<TMPro.TMP_Text>("FlagNumber").text);
    }

    [Fact]
    public void FootprintFadesOutAfterItsDelay()
    {
        Play("", "", "", "", "");
        Assert.Equal(1, Get<Renderer>("Footprint").material.GetColor("_BaseColor").a);
        Play("", "", "", "");
        Assert.True(Get<Renderer>("Footprint").material.GetColor("_BaseColor").a <= 0);
    }

    // The rules the game rests on, where a fault would hide.

    [Fact]
    public void DogIgnoresFoundClueUntilDontIgnore()
    {
        // One frame first, so every Start has run before the DogAI methods are called directly.
        Frames(1);
        Collider clue = Get<Collider>("Clue");
        Dog.TryNotice(clue);
        Dog.FoundClue(clue);
        Dog.CallAtFoot();
        Dog.TryNotice(clue);
        Assert.Equal(DogState.AtFoot, Dog.currentState);
        Dog.DontIgnore(clue);
        Dog.TryNotice(clue);
        Assert.Equal(DogState.Chasing, Dog.currentState);
    }

    [Fact]
    public void DogNoticesNothingUnlessAtFoot()
    {
        Frames(1);
        Collider clue = Get<Collider>("Clue");
        Dog.TryNotice(clue);
        Dog.FoundClue(clue);
        Dog.TryNotice(Get<Collider>("Living"));
        Assert.Equal(DogState.Found, Dog.currentState);
    }

    [Fact]
    public void LivingSendsDogToWaitingOnlyAfterFiveSeconds()
    {
        Frames(1);
        Dog.TryNotice(Get<Collider>("Living"));
        Dog.GoForLiving(Get<Collider>("Living"));
        // 245 frames after the call is 4.9 s, so the dog should still be Chasing. Ten more frames
        // reach 5.1 s, past the five seconds.
        Frames(245);
        Assert.Equal(DogState.Chasing, Dog.currentState);
        Frames(10);
        Assert.Equal(DogState.Waiting, Dog.currentState);
    }

    [Fact]
    public void BukaSprintsOnlyWithinRestingDistance()
    {
        Frames(1);
        Assert.Equal(3f, Get<NavMeshAgent>("Buka").speed);
        // Reloads outside a frame, so the scene is rebuilt at once, and Buka can be moved to 20
        // units from the player before its first frame.
        SceneManager.LoadScene("GameScene");
        Scenes.Named("Buka").transform.position = new Vector3(-20, 5, 0);
        Frames(1);
        Assert.Equal(6.3f, Get<NavMeshAgent>("Buka").speed);
    }

    [Fact]
    public void FrozenTextAndOnFrozenComeOnce()
    {
        Frozing frozing = Get<Frozing>("Frozing");
        frozing.timeToFreeze = 0.5f;
        int frozen = 0;
        frozing.OnFrozen += () => frozen++;
        frozing.enabled = true;
        Frames(50);
        Scenes.Named("FrozenText").SetActive(false);
        Frames(50);
        Assert.False(Scenes.Named("FrozenText").activeSelf);
        Assert.Equal(1, frozen);
    }

    [Fact]
    public void NoPageSoundAtFirstOrLastPage()
    {
        AudioSource page = Get<AudioSource>("PageSound");
        Play("-Horizontal");
        Assert.False(page.isPlaying);
        // From page 0, three turns reach page 3, the last of AutoFlip's four pages, and the fourth
        // turn is refused.
        Play("Horizontal", "Horizontal", "Horizontal", "Horizontal");
        Assert.Equal(3, Get<AutoFlip>("Notebook").currentPage);
        Assert.False(page.isPlaying);
    }
}
