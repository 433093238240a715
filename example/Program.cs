// The engine's part: sets the screen, builds the scene and runs one frame a command read from
// standard input, then prints what the last frame drew.
using System;
using UnityEngine;

Screen.width = 1280;
Screen.height = 720;
PlayerRotation player = Scene.Build();
string line;
while ((line = Console.ReadLine()) != null)
{
    // Text after a '#' is dropped and runs of spaces give no empty words, so a blank or
    // comment-only line runs no frame and prints nothing.
    string[] word = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (word.Length == 0)
    {
        continue;
    }
    Console.WriteLine("> " + string.Join(' ', word));
    int frames = 1;
    switch (word[0])
    {
        case "touch":
            // Arguments are taken by position without checks, so a command missing one throws and
            // ends the program.
            Input.touches.Add(new Touch { position = new Vector2(float.Parse(word[1]), float.Parse(word[2])) });
            break;
        case "click":
            GUI.click = new Vector2(float.Parse(word[1]), float.Parse(word[2]));
            break;
        case "key":
            Input.keysDown.Add(Enum.Parse<KeyCode>(word[1]));
            break;
        case "aim":
            Scene.Aim(word[1]);
            break;
        case "health":
            player.SPlayerProperties.playerHealth = int.Parse(word[1]);
            break;
        case "sound":
            PlayerPrefs.SetString("SoundOn", word[1] == "on" ? "True" : "False");
            break;
        case "wait":
            // One frame per 0.05 s, rounded: wait 1 runs 20 frames, while wait 0.01 rounds to 0,
            // runs none and prints the previous frame's drawing again.
            frames = (int)Math.Round(float.Parse(word[1]) / PlayerLoop.frameTime);
            break;
        default:
            Console.WriteLine("unknown command");
            // This continue moves on to the next input line, so an unknown command runs no frame.
            continue;
    }
    for (int i = 0; i < frames; i++)
    {
        PlayerLoop.RunFrame();
        if (Application.levelToLoad == 0)
        {
            Console.WriteLine("level 0 is the game's menu, which is not part of this project");
            return;
        }
        if (Application.levelToLoad == 1)
        {
            Console.WriteLine("level 1 is built afresh");
            // Clear also resets levelToLoad to null, so the same restart is not seen again on the
            // next frame.
            PlayerLoop.Clear();
            player = Scene.Build();
        }
    }
    GUI.drawn.ForEach(d => Console.WriteLine("  " + d));
}
