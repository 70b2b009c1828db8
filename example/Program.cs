// The start: loads TitleScene and plays one second for each line of standard input.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Overlays reported after each second, listed in this order when shown.
string[] screens = { "TransitionMask", "NotebookCanvas", "FrozenText", "LoseCanvas", "WinCanvas" };
Scenes.Register();
SceneManager.LoadScene("TitleScene");
// Each input line plays one second (50 frames), even an empty line; the loop ends at end of input.
for (string line; (line = Console.ReadLine()) != null;)
{
    Scenes.PlaySecond(line);
    // Named also finds hidden objects, so activeInHierarchy decides; a missing object gives null
    // and is left out.
    string shown = string.Join(", ", screens.Where(name => Scenes.Named(name)?.activeInHierarchy == true));
    GameObject player = Scenes.Named("Player");
    // Player is null in TitleScene, so the game part stays empty there.
    string game = player == null ? "" : $" player {player.transform.position}, dog {Scenes.Named("Doggo").GetComponent<DogAI>().currentState}," +
        $" cold {Scenes.Named("FreezeSlider").GetComponent<Slider>().value:0.00},";
    Console.WriteLine($"[{Time.time:0.00} s {SceneManager.current}]{game} shown: {shown}");
}
