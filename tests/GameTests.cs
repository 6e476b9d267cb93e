/*
 * Plays the game through Program.Run by typing lines of frame counts, keys and axes, then checks
 * the printed screen, object positions and script fields. All tests share the static Engine
 * objects, Input and Time.timeScale. Each test therefore first calls Begin, which reloads scene 0
 * and runs one frame with Mouse0 down. Shows checks both whether a name is on screen and that the
 * time scale is 0 while it shows and 1 otherwise.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using static Program;
using static UnityEngine.GameObject;
using Xunit;
using static Xunit.Assert;

public class GameTests
{
    static gameManagerScript Begin()
    {
        Load();
        Run("1 Mouse0");
        return Find("GameManager").GetComponent<gameManagerScript>();
    }

    static void Shows(string screen, string line, bool shown = true) => Equal((shown, shown ? 0 : 1), (Run(line).Contains(screen), Time.timeScale));

    [Fact]
    public void MenuPauseAndRestart()
    {
        Begin();
        Shows("Pause", "1 Mouse1");
        Shows("Pause", "1 Mouse0", false);
        Shows("Menu", "2 R");
        Shows("Menu", "1 Mouse0", false);
    }

    [Fact]
    public void GhostSpawnsFollowsTheGuideAndIsSaved()
    {
        Begin();
        // 255 frames of 0.02 s give 5.1 s of game time.
        Run("255");
        var ghost = Find("Ghost");
        True(ghost.transform.position is { x: >= -6 and <= 6, y: >= 0 and < 0.1f });
        Find("Guide").transform.position = ghost.transform.position;
        Run("1");
        True(ghost.GetComponent<GhostScript>() is { following: true, GhostAnim.state: "GhostBlackAnim", yeey.plays: 1 });
        ghost.transform.position = new Vector3(0, 22);
        // At y 22 the ghost overlaps Heaven, whose 2-high collider spans y 21 to 23.
        Contains("\"Saved souls: 1\"", Run("2"));
        Null(ghost.GetComponent<Collider2D>());
        Run("250");
        DoesNotContain(ghost, Engine.objects);
    }

    [Fact]
    public void GuideMovesWithTheAxesNoFasterDiagonallyAndTheCameraFollows()
    {
        Begin();
        Run("50 Horizontal=1");
        var straight = Find("Guide").transform.position;
        Begin();
        Run("50 Horizontal=-1 Vertical=1");
        True(straight is { x: > 0, y: 0 } && Find("Camera").transform.position is { x: 0, y: > 0 and < 1, z: -10 });
        Equal(straight.x, Find("Guide").transform.position.magnitude, 4);
    }

    [Fact]
    public void GhostHittingASpiritCostsALifeUntilTheEnd()
    {
        var manager = Begin();
        var spirit = Find("Spirit").transform;
        // Moves the spirit to (0, 30), clear of the rest of the scene, and places a ghost copy on
        // it so the two overlap in the next step.
        void Hit() => Object.Instantiate(manager.ghost, spirit.position = new Vector3(0, 30), Quaternion.identity);
        Hit();
        Contains("\"Lives: 1\" red\nSaves", Run("2"));
        NotNull(Find("RIP"));
        DoesNotContain("RIP", Run("250"));
        Hit();
        Run("2");
        Shows("End (0.0, 0.0) \"0\" red", "1 Mouse0");
    }

    [Fact]
    public void SpiritKeepsRetargetingInsideItsBand()
    {
        Begin();
        var spirit = Find("Spirit").GetComponent<EnemyScript>();
        var target = typeof(EnemyScript).GetField("target", BindingFlags.NonPublic | BindingFlags.Instance);
        // Samples the private target once per frame for 1500 frames, which is 30 s of game time.
        var targets = Enumerable.Range(0, 1500).Select(i => { Run("1"); return (Vector3)target.GetValue(spirit); }).Distinct().ToList();
        True(targets.Count > 2 && targets.All(t => t is { x: >= -8 and <= 8, y: >= 6 and <= 18 }));
    }
}
