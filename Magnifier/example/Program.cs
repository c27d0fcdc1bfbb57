using System;
using System.Drawing;
using System.Windows.Forms;
using Magnifier.Positioning;
using Magnifier.Properties;

// The magnifier library's example: moves the cursor to each point x,y given as an argument and
// prints where the lens and the captured area go. The lens location is saved for the next run.
static class Program
{
    static void Main(string[] args)
    {
        Settings settings = Settings.Default;
        var viewport = new MagnifierViewport(settings.Zoom, settings.Location, settings.Size);
        foreach (string arg in args)
        {
            string[] xy = arg.Split(',');
            Cursor.Position = new Point(int.Parse(xy[0]), int.Parse(xy[1]));
            // LensBounds is read first, so it shows the lens before reading Location moves it.
            Console.WriteLine("cursor {0}: lens {1} -> {2}, view {3} {4}, follow {5}", Cursor.Position,
                viewport.LensBounds, viewport.Location, viewport.ClampedCursorPosition, viewport.ViewSize,
                viewport.CursorFollowPosition);
        }
        settings.Location = viewport.Location;
        settings.Save();
    }
}
