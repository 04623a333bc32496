// The host's part: starts the game in scene Main and reads typed commands until standard input ends.
using System;

Scenes.Start();
string line;
while ((line = Console.ReadLine()) != null) Commands.Run(line);
