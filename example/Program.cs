using System;

// Starts the game at the logo; an optional WIDTHxHEIGHT sets the phone's screen. Commands are read one a line.
int width = 1080, height = 1920;
if (args.Length > 0)
{
    string[] size = args[0].Split('x');
    width = int.Parse(size[0]);
    height = int.Parse(size[1]);
}
Host.Start(width, height);
string line;
while ((line = Console.ReadLine()) != null && Host.Do(line, Console.Out))
{
}
