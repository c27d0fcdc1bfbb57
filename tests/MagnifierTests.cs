/*
 * Checks MagnifierViewport's geometry against the real cursor. Tests set Cursor.Position and then
 * read viewport properties, which give new answers after each move. The expected points depend on
 * the screen size the test command provides. The last test runs the example program twice over one
 * data directory, to show that the lens position saved by the first run is where the second run
 * starts.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using Magnifier.Positioning;
using Magnifier.Properties;
using Xunit;

/// <summary>On the 1920x1080 screen of the test command: a 500x500 lens at zoom 2 keeps 147-pixel margins.</summary>
public class MagnifierTests
{
    /// <summary>
    /// At zoom 2 a 500x500 lens captures a 250x250 view.
    /// </summary>
    static MagnifierViewport Lens(int width = 500, int height = 500) => new MagnifierViewport(2, new Point(700, 300), new Size(width, height));

    /// <summary>Moves the cursor and reads Location, which places the lens; a loop that never ends fails.</summary>
    static Point MoveTo(MagnifierViewport viewport, int x, int y)
    {
        Cursor.Position = new Point(x, y);
        // Reading Location on another task lets Wait give up after five seconds, and Result is
        // read only once the getter has returned.
        var read = Task.Run(() => viewport.Location);
        Assert.True(read.Wait(5000), "reading Location did not return");
        return read.Result;
    }

    [Fact]
    public void TheLensStepsAwayFromTheCursorAndBackTowardsItWithinItsMargins()
    {
        var viewport = Lens();
        // The cursor at (1000, 500) lies inside the lens at (700, 300). 353 puts the lens's right
        // edge at 853, which is 147 left of the cursor. 433 equals 1080 - 147 - 500, the lowest
        // top that keeps the bottom margin.
        Assert.Equal(new Point(353, 433), MoveTo(viewport, 1000, 500));
        Assert.False(viewport.InflatedLensBounds.Contains(Cursor.Position));

        // Drawn towards a far cursor, then kept two margins from the edges on its side.
        Assert.Equal(new Point(1126, 294), MoveTo(viewport, 1900, 100));
    }

    [Fact]
    public void AnAxisWhereTheLensAndItsMarginsDoNotFitIsCentred()
    {
        // 900 + 2 × 147 exceeds 1080, so vertically the lens is centred at (1080 - 900) / 2 = 90,
        // while x keeps 300.
        var viewport = Lens(height: 900);
        viewport.Location = new Point(300, 700);
        Assert.Equal(new Point(300, 90), viewport.LensBounds.Location);
    }

    [Fact]
    public void ACursorBesideALensHeldAtTheBottomLeavesItWhereItIs()
    {
        var viewport = Lens();
        viewport.Location = new Point(700, 2000);
        // The requested y of 2000 ends at 433, the bottom-margin limit. The cursor at 550 lies 150
        // left of the lens, and x stays 700.
        Assert.Equal(new Point(700, 433), MoveTo(viewport, 550, 600));
    }

    [Fact]
    public void TheCapturedAreaCentresOnTheCursorAndIsClampedAtTheEdges()
    {
        var viewport = Lens();
        Assert.Equal(new Size(250, 250), viewport.ViewSize);
        Cursor.Position = new Point(1000, 600);
        // The view is centred on the cursor: 1000 - 125 = 875 and 600 - 125 = 475. The follow
        // point is the cursor minus the view origin.
        Assert.Equal(new Point(875, 475), viewport.CursorCenteredPosition);
        Assert.Equal(new Point(875, 475), viewport.ClampedCursorPosition);
        Assert.Equal(new Point(125, 125), viewport.CursorFollowPosition);

        viewport.SetCursorOffset(3, 4);
        Cursor.Position = new Point(1900, 1050);
        // The centred origin (1775, 925) is clamped to 1920 - 250 and 1080 - 250. The offset is
        // added to the follow point: 230 + 3 and 220 + 4.
        Assert.Equal(new Point(1670, 830), viewport.ClampedCursorPosition);
        Assert.Equal(new Point(233, 224), viewport.CursorFollowPosition);
        Cursor.Position = new Point(20, 30);
        // The origin (-105, -95) clamps to zero, so the follow point is the cursor plus the
        // offset.
        Assert.Equal(new Point(0, 0), viewport.ClampedCursorPosition);
        Assert.Equal(new Point(23, 34), viewport.CursorFollowPosition);
    }

    [Fact]
    public void SettingsReadTheirDefaults()
    {
        Settings settings = Settings.Default;
        Assert.Equal(2f, settings.Zoom);
        Assert.Equal(new Size(500, 500), settings.Size);
        Assert.Equal(Point.Empty, settings.Location);
        Assert.Equal(100, settings.RefreshDelay);
        Assert.Equal("Default", settings.SizeMode);
        Assert.Equal(Keys.None, settings.HKKey);
        Assert.Equal(1, settings.Opacity);
        Assert.False(settings.Detached);
    }

    [Fact]
    public void TheExamplePlacesTheLensAndTheNextRunStartsWhereItWasSaved()
    {
        string example = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MagnifierExample.exe");
        // A new random directory gives both runs the same store. The first run starts from the
        // default (0, 0), and the second from where the first saved.
        string data = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        string[] lines = Ui.Run(example, "1000,600 1900,1050", "XDG_DATA_HOME", data).output.Split('\n');
        Assert.Equal("cursor {X=1000,Y=600}: lens {X=0,Y=0,Width=500,Height=500} -> {X=147,Y=147}, view {X=875,Y=475} {Width=250, Height=250}, follow {X=125,Y=125}", lines[0]);
        // No offset is set here, so the follow point is 1900 - 1670 = 230 and 1050 - 830 = 220.
        Assert.Equal("cursor {X=1900,Y=1050}: lens {X=147,Y=147,Width=500,Height=500} -> {X=1126,Y=286}, view {X=1670,Y=830} {Width=250, Height=250}, follow {X=230,Y=220}", lines[1]);
        Assert.StartsWith("cursor {X=1000,Y=600}: lens {X=1126,Y=286,Width=500,Height=500}",
            Ui.Run(example, "1000,600", "XDG_DATA_HOME", data).output);
    }
}
