// Starts the game at a scene and reads commands, one a line: wait S, left, right, tap N.
using System;
using System.Linq;
using UnityEngine;

string sceneName = args.Length > 0 ? args[0] : "LevelSelect";
if (!Host.Scenes.Contains(sceneName))
{
    Console.Error.WriteLine("usage: dotnet run --project example -- [" + string.Join("|", Host.Scenes) + "]");
    return 1;
}
var host = new Host(Console.Out);
host.Load(sceneName);
string line;
while ((line = Console.ReadLine()) != null)
{
    host.Command(line.Trim());
}
PlayerPrefs.Save();
return 0;
