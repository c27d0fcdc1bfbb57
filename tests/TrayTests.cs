/*
 * Drives TrayBrightnessForm through its command-line arguments against a simulated monitor. The
 * tests call its private timer and tray-icon handlers by name through Ui.Call, so neither real
 * time nor real clicks are involved. Two tests instead run GalroNix.exe as a process, pass the
 * monitor description in GALRONIX_MONITOR and check the exit code. The form hides after three
 * ticks. Moving the brightness slider restarts that count and re-enables the timer, but moving the
 * gamma slider does not.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Gamma;
using Tray;
using Xunit;

public class TrayTests
{
    static readonly string Exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GalroNix.exe");

    /// <summary>Shows the form as Application.Run does.</summary>
    static TrayBrightnessForm Start(params string[] args)
    {
        // Show is called even for /tray, and the form then hides itself, as the first test
        // asserts.
        var form = new TrayBrightnessForm(args);
        form.Show();
        Ui.Pump();
        return form;
    }

    static void Tick(Form form, int times)
    {
        // Each call counts as one tick, whatever the timer's interval.
        for (int i = 0; i < times; i++)
            Ui.Call(form, "timer1_Tick", null, EventArgs.Empty);
    }

    /// <summary>
    /// The mouse button decides the outcome: left shows the window, right opens the context menu.
    /// </summary>
    static void ClickIcon(Form form, MouseButtons button) => Ui.Call(form, "notifyIcon1_Click", null, new MouseEventArgs(button, 1, 0, 0, 0));

    [Fact]
    public void TrayStartsHiddenAndTheIconShowsTheWindowOrTheMenu()
    {
        Ui.Monitor("0 25 50 75 100\n50");
        var form = Start("/tray");
        Assert.False(form.Visible);
        Assert.True(Ui.Get<NotifyIcon>(form, "notifyIcon1").Visible);

        Cursor.Position = new Point(1910, 1070);
        ClickIcon(form, MouseButtons.Left);
        Assert.True(form.Visible);
        // The window is placed with its bottom-right corner at the cursor.
        Assert.Equal(new Point(1910, 1070), new Point(form.Right, form.Bottom));

        ClickIcon(form, MouseButtons.Right);
        var menu = Ui.Get<ContextMenuStrip>(form, "contextMenuStrip1");
        Assert.True(menu.Visible);
        // The first menu item ends the form, leaving it disposed.
        menu.Items[0].PerformClick();
        Assert.True(form.IsDisposed);
    }

    [Fact]
    public void APercentArgumentTakesTheFirstLevelAtOrAboveItAndHidesAfterThreeTicks()
    {
        // 40% takes 50, the first level at or above it, at index 2. 250% is above every level and
        // leaves the monitor at 75.
        string monitor = Ui.Monitor("0 25 50 75 100\n100");
        using (var form = Start("40%"))
        {
            Assert.Equal("50", Ui.Current(monitor));
            Assert.Equal(2, Ui.Get<TrackBar>(form, "brightnessTrackBar").Value);
            Assert.Equal("50%", Ui.Get<Label>(form, "label1").Text);
            Tick(form, 2);
            Assert.True(form.Visible);
            Tick(form, 1);
            Assert.False(form.Visible);
        }
        monitor = Ui.Monitor("0 25 50 75 100\n75");
        using (Start("250%"))
            Assert.Equal("75", Ui.Current(monitor));
    }

    [Fact]
    public void TheLauncherRunsTheTrayForArgumentsAndExitEndsItAfterThreeSeconds()
    {
        string monitor = Ui.Monitor("0 25 50 75 100\n100");
        var watch = Stopwatch.StartNew();
        // With /exit the process ends by itself after about three seconds. The range requires at
        // least 2500 ms and allows up to 30000 for a slow start.
        Assert.Equal(0, Ui.Run(Exe, "40% /exit", "GALRONIX_MONITOR", monitor).code);
        Assert.Equal("50", Ui.Current(monitor));
        Assert.InRange(watch.ElapsedMilliseconds, 2500, 30000);
    }

    [Fact]
    public void WithoutMonitorLevelsTheTrayExitsAtStart()
    {
        // Without levels the tray still exits with code 0.
        Assert.Equal(0, Ui.Run(Exe, "/tray", "GALRONIX_MONITOR", Ui.Monitor(null)).code);
    }

    [Fact]
    public void InTheShownWindowBrightnessRestartsTheCountdownAndGammaResets()
    {
        string monitor = Ui.Monitor("0 25 50 75 100\n50");
        // 90 is set first so the gamma slider reads 90 and reset restores that value. Three ticks
        // after the brightness change, the final tick hides the form.
        GammaControl.SetBrightness(90);
        using (var form = Start("/tray"))
        {
            Tick(form, 3);
            Assert.False(Ui.Get<Timer>(form, "timer1").Enabled);
            ClickIcon(form, MouseButtons.Left);
            Tick(form, 2);
            Ui.Get<TrackBar>(form, "brightnessTrackBar").Value = 4;
            Assert.Equal("100", Ui.Current(monitor));
            Assert.True(Ui.Get<Timer>(form, "timer1").Enabled);
            Tick(form, 2);
            Assert.True(form.Visible);

            var gamma = Ui.Get<TrackBar>(form, "trackBar1");
            Assert.Equal(90, gamma.Value);
            gamma.Value = 200;
            Assert.Equal(200, GammaControl.GetBrightness());
            Assert.Equal("200", Ui.Get<Label>(form, "label2").Text);
            Ui.Get<Button>(form, "btnReset").PerformClick();
            Assert.Equal(90, GammaControl.GetBrightness());

            Tick(form, 1);
            Assert.False(form.Visible);
        }
    }
}
