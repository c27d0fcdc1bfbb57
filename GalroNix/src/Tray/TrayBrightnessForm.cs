/*
 * Runs the brightness controls as a borderless pop-up tied to a tray icon. When first shown, it
 * reads the WMI brightness levels and closes the application if there are none. It then points the
 * slider at the device's current level, starts a one-second timer and applies a level given as an
 * "N%" argument. It hides itself when there are no arguments or one is "/tray". A left click on
 * the tray icon shows the pop-up near the cursor, and each time it becomes visible the gamma
 * slider is reloaded from the display ramp. Brightness changes restart a countdown that hides the
 * pop-up, or closes it when "/exit" was passed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using App.Strings;
using Gamma;
using Wmi;

namespace Tray
{
    public class TrayBrightnessForm : Form
    {
        /// <summary>
        /// Seconds counted by timer1 since the last brightness change; once the count exceeds 2, on
        /// the third tick, the pop-up hides.
        /// </summary>
        int hideTicks;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TrackBar brightnessTrackBar;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.PictureBox brightnessPictureBox;
        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.TrackBar trackBar1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnReset;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
                // Mono's NotifyIcon doesn't join the container it is given, so it is disposed
                // here; left to its finalizer, it takes the program down at exit.
                notifyIcon1.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Initialisiert
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TrayBrightnessForm));
            brightnessTrackBar = new System.Windows.Forms.TrackBar();
            timer1 = new System.Windows.Forms.Timer(components);
            brightnessPictureBox = new System.Windows.Forms.PictureBox();
            notifyIcon1 = new System.Windows.Forms.NotifyIcon(components);
            contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(components);
            toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            label1 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            pictureBox1 = new System.Windows.Forms.PictureBox();
            trackBar1 = new System.Windows.Forms.TrackBar();
            label2 = new System.Windows.Forms.Label();
            btnReset = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(brightnessTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(brightnessPictureBox)).BeginInit();
            contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(trackBar1)).BeginInit();
            this.SuspendLayout();
            // 
            // brightnessTrackBar
            // 
            this.brightnessTrackBar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.brightnessTrackBar.LargeChange = 1;
            this.brightnessTrackBar.Location = new System.Drawing.Point(27, 1);
            this.brightnessTrackBar.Maximum = 100;
            this.brightnessTrackBar.Name = StringTable.GetString4();
            this.brightnessTrackBar.Size = new System.Drawing.Size(217, 45);
            this.brightnessTrackBar.TabIndex = 0;
            this.brightnessTrackBar.TickFrequency = 10;
            this.brightnessTrackBar.ValueChanged += new System.EventHandler(this.handleBrightnessChange);
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // brightnessPictureBox
            // 
            this.brightnessPictureBox.Image = GalroNix.FenriLor.ScreenBrightnessApp.Properties.Resources.sonne_2;
            this.brightnessPictureBox.Location = new System.Drawing.Point(-1, 1);
            this.brightnessPictureBox.Name = StringTable.GetString5();
            this.brightnessPictureBox.Size = new System.Drawing.Size(34, 30);
            this.brightnessPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.brightnessPictureBox.TabIndex = 1;
            this.brightnessPictureBox.TabStop = false;
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
            this.notifyIcon1.Text = StringTable.GetString28();
            this.notifyIcon1.Visible = true;
            this.notifyIcon1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon1_Click);
            this.notifyIcon1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon1_Click);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1});
            this.contextMenuStrip1.Name = StringTable.GetString29();
            this.contextMenuStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.contextMenuStrip1.ShowImageMargin = false;
            this.contextMenuStrip1.ShowItemToolTips = false;
            this.contextMenuStrip1.Size = new System.Drawing.Size(128, 48);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = StringTable.GetString6();
            this.toolStripMenuItem1.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItem1.Text = StringTable.GetString30();
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(241, 7);
            this.label1.Name = StringTable.GetString31();
            this.label1.Size = new System.Drawing.Size(11, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "%";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(241, 55);
            this.label3.Name = StringTable.GetString9();
            this.label3.Size = new System.Drawing.Size(35, 12);
            this.label3.TabIndex = 5;
            this.label3.Text = "Gamma";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = GalroNix.FenriLor.ScreenBrightnessApp.Properties.Resources.sonne_2;
            this.pictureBox1.Location = new System.Drawing.Point(-1, 49);
            this.pictureBox1.Name = StringTable.GetString32();
            this.pictureBox1.Size = new System.Drawing.Size(34, 30);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 4;
            this.pictureBox1.TabStop = false;
            // 
            // trackBar1
            // 
            // Mono refuses a transparent TrackBar background; the form's colour shows the same.
            this.trackBar1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.trackBar1.LargeChange = 1;
            this.trackBar1.Location = new System.Drawing.Point(27, 49);
            this.trackBar1.Maximum = 256;
            this.trackBar1.Minimum = 1;
            this.trackBar1.Name = StringTable.GetString11();
            this.trackBar1.Size = new System.Drawing.Size(217, 45);
            this.trackBar1.TabIndex = 3;
            this.trackBar1.TickFrequency = 10;
            this.trackBar1.Value = 1;
            this.trackBar1.ValueChanged += new System.EventHandler(this.handleGammaChange);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(120, 85);
            this.label2.Name = StringTable.GetString33();
            this.label2.Size = new System.Drawing.Size(35, 12);
            this.label2.TabIndex = 5;
            this.label2.Text = "Gamma";
            // 
            // btnReset
            // 
            this.btnReset.Location = new System.Drawing.Point(201, 80);
            this.btnReset.Name = StringTable.GetString13();
            this.btnReset.Size = new System.Drawing.Size(75, 23);
            this.btnReset.TabIndex = 6;
            this.btnReset.Text = "Reset";
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // TrayBrightnessForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ClientSize = new System.Drawing.Size(319, 106);
            this.ControlBox = false;
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.trackBar1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.brightnessPictureBox);
            this.Controls.Add(this.brightnessTrackBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = StringTable.GetString34();
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = StringTable.GetString34();
            this.TopMost = true;
            this.Shown += new System.EventHandler(this.TrayBrightnessForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(brightnessTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(brightnessPictureBox)).EndInit();
            contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(trackBar1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        /// <summary>
        /// Command-line arguments, kept for Shown and the timer: an "N%" entry sets a level,
        /// "/tray" starts hidden, and "/exit" closes instead of hiding.
        /// </summary>
        string[] _args;

        public TrayBrightnessForm(string[] args)
        {
            _args = args;
            InitializeComponent();
        }

        /// <summary>
        /// Brightness levels reported by WMI; the brightness slider's value is an index into this
        /// array.
        /// </summary>
        byte[] _levels;

        /// <summary>
        /// Liest den aktuellen Bildschirm-Helligkeitswert und bindet ihn an den Track-Balken
        /// </summary>
        private void bindBrightnessTrackBarFromDevice()
        {
            int brightness = BrightnessService.GetCurrentBrightness();
            // The device's raw brightness is looked up among the levels, and a value not in the
            // list falls back to index 1, e.g. 37 over {0,25,50,75,100} gives 1.
            int index = Array.IndexOf(_levels, (byte)brightness);
            if (index < 0)
            {
                index = 1;
            }
            // The sun image and percent label show the raw device value, not the level at the
            // chosen index.
            this.manageSun(brightness);
            // Setting a different value fires handleBrightnessChange, which writes _levels[index]
            // to the device and restarts the hide countdown.
            this.brightnessTrackBar.Value = index;
        }

        /// <summary>
        /// Lädt verfügbare Werte für Bildschirm-Helligkeit
        /// </summary>
        private void TrayBrightnessForm_Shown(object sender, EventArgs e)
        {
            _levels = BrightnessService.GetBrightnessLevels(); //get actual screen brightness steps from current monitor
            if (_levels.Length == 0)
            {
                // Exit asks the message loop to end, and return keeps the code below from indexing
                // the empty array.
                Application.Exit();
                return;
            }

            this.brightnessTrackBar.TickFrequency = _levels.Length;
            // Maximum is set before any Value is bound, so indexes up to the last level are
            // accepted.
            this.brightnessTrackBar.Maximum = _levels.Length - 1;
            this.brightnessTrackBar.Update();
            this.brightnessTrackBar.Refresh();

            this.bindBrightnessTrackBarFromDevice();
            this.timer1.Enabled = true;
            // Only the first argument containing a percent sign is used. It is applied after the
            // slider is bound, because applying it re-binds from the device.
            if (Array.FindIndex(this._args, arg => arg.Contains("%")) > -1)
            {
                this.setBrightnessFromAppArg();
            }
            if (this._args.Length == 0 || Array.IndexOf(this._args, "/tray") > -1)
            {
                this.Hide();
            }
        }

        /// <summary>
        /// Bindet Bidschirm-Gamma-Wert an den Track-Balken
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (this.Visible)
            {
                // Each showing captures the display's current gamma as the Reset target. Assigning
                // it to the slider (range 1..256) fires handleGammaChange when it differs, which
                // reapplies it.
                this._initialGamma = GammaControl.GetBrightness();
                this.trackBar1.Value = this._initialGamma;
            }
        }
        private int _initialGamma;

        /// <summary>
        /// Setzt Bildschirmintensität von der Anwendung (wenn in Parametern angegeben)
        /// </summary>
        private void setBrightnessFromAppArg()
        {
            string arg = this._args[Array.FindIndex(this._args, d => d.Contains("%"))];
            if (arg.Length > 1)
            {
                // Text before the first "%" is parsed as a 16-bit integer; a bare "%" is skipped
                // by the length check, while non-numeric text makes Convert throw.
                int requested = Convert.ToInt16(arg.Split('%')[0]);
                // The request is accepted from 0 up to the last listed level.
                if (requested >= 0 && requested <= this._levels[this._levels.Length - 1])
                {
                    byte level = 100;
                    // The first level at or above the request is chosen, e.g. "60%" over
                    // {0,25,50,75,100} selects 75, which the rebind then finds at index 3.
                    foreach (byte step in this._levels)
                    {
                        if (step >= requested)
                        {
                            level = step;
                            break;
                        }
                    }
                    BrightnessService.SetBrightness(level);
                    this.bindBrightnessTrackBarFromDevice();
                }
            }
        }

        /// <summary>
        /// Setzt zuständiges Sonnen-Bild für Intensitätswert
        /// </summary>
        private void manageSun(int b)
        {
            // Same thresholds as the dialog: below 25, 25 to 74, and 75 and up.
            if (b < 25)
            {
                this.brightnessPictureBox.Image = GalroNix.FenriLor.ScreenBrightnessApp.Properties.Resources.sonne_2;
            }
            else if (b < 75)
            {
                this.brightnessPictureBox.Image = GalroNix.FenriLor.ScreenBrightnessApp.Properties.Resources.sonne_1;
            }
            else
            {
                this.brightnessPictureBox.Image = GalroNix.FenriLor.ScreenBrightnessApp.Properties.Resources.sonne;
            }
            this.label1.Text = b.ToString() + "%";
        }

        /// <summary>
        /// Hier wird Bildschirm-Helligkeit geändert
        /// </summary>
        private void handleBrightnessChange(object sender, EventArgs e)
        {
            BrightnessService.SetBrightness(this._levels[this.brightnessTrackBar.Value]);
            this.manageSun(this._levels[this.brightnessTrackBar.Value]);
            // Brightness changes restart the hide countdown, also once the timer has stopped after
            // hiding. Gamma changes do not.
            this.hideTicks = 0;
            this.timer1.Start();
        }

        /// <summary>
        /// Hier wird Bildschirm-Gamma geändert
        /// </summary>
        private void handleGammaChange(object sender, EventArgs e)
        {
            GammaControl.SetBrightness(this.trackBar1.Value);
            this.label2.Text = this.trackBar1.Value.ToString();
        }

        /// <summary>
        /// Behandelt den Button Reset
        /// </summary>
        private void btnReset_Click(object sender, EventArgs e)
        {
            this.trackBar1.Value = this._initialGamma;
        }
        private void timer1_Tick(object sender, EventArgs e)
        {
            this.hideTicks++;
            // With a 1000 ms interval this fires about three seconds after the last reset; with
            // "/exit" the form closes instead of hiding.
            if (this.hideTicks > 2)
            {
                if (Array.IndexOf(this._args, "/exit") > -1)
                {
                    this.Close();
                    return;
                }
                this.Hide();
                // Stopped, the countdown stays idle while hidden until a brightness change
                // restarts it; the counter is cleared for that next run.
                this.timer1.Stop();
                this.hideTicks = 0;
            }
        }

        /// <summary>
        /// Hier wird Taskleiste-Icon behandelt
        /// </summary>
        private void notifyIcon1_Click(object sender, MouseEventArgs e)
        {
            // MouseClick and MouseDoubleClick both reach this handler; any button other than left
            // opens the context menu at the cursor.
            if (e.Button == MouseButtons.Left)
            {
                Point point = Control.MousePosition;
                Rectangle bounds = Screen.GetBounds(point);
                // The window opens from the cursor toward the screen centre: to the left on the
                // right half, and upward on the lower half, by its whole size so it stays on screen.
                if (point.X > bounds.Width / 2)
                {
                    Left = point.X - Width;
                }
                else
                {
                    Left = point.X;
                }
                if (point.Y > bounds.Height / 2)
                {
                    Top = point.Y - Height;
                }
                else
                {
                    Top = point.Y;
                }
                Show();
                Activate();
                return;
            }
            this.contextMenuStrip1.Show(Control.MousePosition.X, Control.MousePosition.Y);
        }

        /// <summary>
        /// Hier wird das Kontext-Menu-Beenden-Button behandelt
        /// </summary>
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
