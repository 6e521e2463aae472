// The Unity player's part: loads the first scene, then runs frames from typed commands.
using System;
using UnityEngine;

public static class Program
{
    /// <summary>Options: --scene N starts at that scene, --platform NAME plays on that platform.</summary>
    public static int Main(string[] args)
    {
        int scene = 0;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--scene") scene = int.Parse(args[i + 1]);
            if (args[i] == "--platform") Application.platform = Enum.Parse<RuntimePlatform>(args[i + 1]);
        }
        Scenes.Register();
        Engine.Load(scene);
        Commands.Frames(Commands.frameTime);
        string line;
        while ((line = Console.ReadLine()) != null && Commands.Run(line))
        {
        }
        return 0;
    }
}
