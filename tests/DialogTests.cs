/*
 * Tests ScreenBrightnessForm against a simulated monitor. Each test passes Ui.Monitor a
 * description: the first line lists the levels the monitor reports and the second its current
 * value. The test then opens the form, drives its controls by their field names and reads the
 * result back through Ui.Current, the form's labels and GammaControl. The brightness slider moves
 * over level indices, while the gamma slider carries the ramp value itself. GammaControl is called
 * statically and its value carries over between tests, so tests that compare against it set it
 * first.
 */
using System.Windows.Forms;
using GalroNix.FenriLor.ScreenApps;
using GalroNix.FenriLor.ScreenBrightnessApp.Properties;
using Gamma;
using Wmi;
using Xunit;

public class DialogTests
{
    static ScreenBrightnessForm Open()
    {
        var form = new ScreenBrightnessForm();
        // Pumping after Show lets the form finish its showing work before any control is read.
        form.Show();
        Ui.Pump();
        return form;
    }

    [Fact]
    public void SliderSpansTheLevelsAndSetsTheMonitor()
    {
        // Eleven levels give indices 0 to 10, so Maximum is 10, and the current value 80 is the
        // entry at index 8.
        string monitor = Ui.Monitor("0 10 20 30 40 50 60 70 80 90 100\n80");
        using (var form = Open())
        {
            var slider = Ui.Get<TrackBar>(form, "brightnessTrackBar");
            var label = Ui.Get<Label>(form, "lblBrightness");
            var sun = Ui.Get<PictureBox>(form, "pictureSun");
            Assert.Equal(10, slider.Maximum);
            Assert.Equal(8, slider.Value);
            // The blank placeholder suns differ in size only.
            Assert.Equal(Resources.sonne.Size, sun.Image.Size);

            slider.Value = 3;
            // Index 3 selects level 30, which is written to the monitor and shown as a percentage.
            Assert.Equal("30", Ui.Current(monitor));
            Assert.Equal("30%", label.Text);
            Assert.Equal(Resources.sonne_1.Size, sun.Image.Size);
            slider.Value = 2;
            Assert.Equal(Resources.sonne_2.Size, sun.Image.Size);
        }
    }

    [Fact]
    public void BrightnessResetReturnsToTheLevelReadAtShowing()
    {
        // 50 is index 2 of these five levels. Reset goes back to that index and writes 50 again,
        // even after 100 was written.
        string monitor = Ui.Monitor("0 25 50 75 100\n50");
        using (var form = Open())
        {
            var slider = Ui.Get<TrackBar>(form, "brightnessTrackBar");
            slider.Value = 4;
            Assert.Equal("100", Ui.Current(monitor));
            Ui.Get<Button>(form, "btnBrightnessReset").PerformClick();
            Assert.Equal(2, slider.Value);
            Assert.Equal("50", Ui.Current(monitor));
        }
    }

    [Fact]
    public void GammaSliderSetsTheRampAndResetRestoresIt()
    {
        Ui.Monitor("0 50 100\n50");
        // Set before opening, 100 is the ramp value the form reads when shown and the one reset
        // returns to here.
        GammaControl.SetBrightness(100);
        using (var form = Open())
        {
            var slider = Ui.Get<TrackBar>(form, "GammaTrackBar");
            Assert.Equal(100, slider.Value);
            slider.Value = 200;
            Assert.Equal(200, GammaControl.GetBrightness());
            Assert.Equal("200", Ui.Get<Label>(form, "label2").Text);
            Ui.Get<Button>(form, "btnGammaReset").PerformClick();
            Assert.Equal(100, GammaControl.GetBrightness());
        }
    }

    [Fact]
    public void WithoutAMonitorTheBrightnessPanelIsDisabledAndGammaWorks()
    {
        // With no monitor, only the brightness panel is disabled, and the gamma slider still
        // drives the ramp.
        Ui.Monitor(null);
        using (var form = Open())
        {
            Assert.False(Ui.Get<Panel>(form, "panel2").Enabled);
            Ui.Get<TrackBar>(form, "GammaTrackBar").Value = 150;
            Assert.Equal(150, GammaControl.GetBrightness());
        }
    }

    [Fact]
    public void AnUnreadableMonitorShowsNotSupportedFirst()
    {
        Ui.Monitor("no monitor here");
        GammaControl.SetBrightness(100);
        Form box = null;
        int gammaThen = 0;
        var form = new ScreenBrightnessForm();
        // A forms timer ticks on the UI thread, so it keeps firing inside the modal loop of a
        // message box raised while the form is shown. It polls every 200 ms for any open form
        // other than the dialog.
        using (var timer = new Timer { Interval = 200 })
        {
            // Runs inside the message box's modal loop and closes the box.
            timer.Tick += (sender, e) =>
            {
                foreach (Form open in Application.OpenForms)
                    if (open != form)
                        box = open;
                if (box == null)
                    return;
                timer.Stop();
                // Records the gamma slider as it stands while the box is still open, before the
                // form has gone on.
                gammaThen = Ui.Get<TrackBar>(form, "GammaTrackBar").Value;
                box.Close();
            };
            timer.Start();
            // The form is created outside this block so the timer's closure can tell it apart from
            // the box, and it is disposed here.
            using (form)
            {
                form.Show();
                Ui.Pump();
                Assert.NotNull(box);
                Assert.Contains("MessageBox", box.GetType().Name);
                // The box came before the sliders were bound, which then went on as without a monitor.
                Assert.Equal(1, gammaThen);
                // Once the box is closed, the slider has been bound to the ramp value set above.
                Assert.Equal(GammaControl.GetBrightness(), Ui.Get<TrackBar>(form, "GammaTrackBar").Value);
                Assert.False(Ui.Get<Panel>(form, "panel2").Enabled);
            }
        }
    }

    [Fact]
    public void AnUnlistedBrightnessMapsToIndexOne()
    {
        // 30 is not a listed level, yet the current index comes back as 1. Passing an unlisted 256
        // to FindLevelIndex gives 0 instead.
        Ui.Monitor("0 50 100\n30");
        Assert.Equal(new byte[] { 0, 50, 100 }, BrightnessService.GetBrightnessLevels());
        Assert.Equal(1, BrightnessService.GetCurrentLevelIndex());
        Assert.Equal(2, BrightnessService.FindLevelIndex(100));
        Assert.Equal(0, BrightnessService.FindLevelIndex(256));
    }

    [Fact]
    public void GammaOutsideOneTo256LeavesTheRamp()
    {
        // Only 1 to 256 are applied, so 0 and 257 leave the ramp at 1.
        GammaControl.SetBrightness(1);
        Assert.Equal(1, GammaControl.GetBrightness());
        GammaControl.SetBrightness(0);
        GammaControl.SetBrightness(257);
        Assert.Equal(1, GammaControl.GetBrightness());
        GammaControl.SetBrightness(256);
        Assert.Equal(256, GammaControl.GetBrightness());
    }
}
