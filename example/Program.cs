// The start: builds the game's scene and plays it from typed commands, one a line.
using System;

Scene scene = new Scene();
scene.Command("wait 0.1", Console.Out);
Console.WriteLine("Commands: tap NAME, type TEXT, swipe DX DY, wait SECONDS, show.");
scene.Command("show", Console.Out);
string line;
while ((line = Console.ReadLine()) != null)
{
    scene.Command(line, Console.Out);
}
