/*
 * Shows a dialog with two sliders: one steps the display brightness through the levels the WMI
 * service reports, and one sets the gamma ramp. Each slider applies its value to the device as it
 * moves. On first showing, the device state is read into a settings object, through an outside
 * dispatcher when one is set. The sliders are then bound from that object, and binding moves them,
 * which fires their change handlers. The brightness panel is disabled when no levels are reported,
 * and each Reset button returns its slider to the value captured at binding.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using App.Strings;
using Gamma;
using Wmi;
using GalroNix.FenriLor.ScreenBrightnessApp.Properties;

namespace GalroNix.FenriLor.ScreenApps
{
    public class ScreenBrightnessForm : Form
    {
        /// <summary>
        /// Sınıf tarafından aktarılan ayar nesnesi
        /// </summary>
        public class SettingsState
        {
            /// <summary>
            /// Gamma değeri
            /// </summary>
            public int Gamma;
            /// <summary>
            /// Sınıfın çalıştığı aygıt tarafından belirlenen aydınlık değerleri
            /// </summary>
            public Byte[] Levels;
            /// <summary>
            /// Belirlenen  aydınlık değeri
            /// </summary>
            public int Brightness;
        }

        private System.ComponentModel.IContainer components;
        private TrackBar brightnessTrackBar;
        private PictureBox pictureSun;
        private ToolStripMenuItem toolStripMenuItem1;
        private Label lblBrightness;
        private Label label1;
        private TrackBar GammaTrackBar;
        private Label label2;
        private Button btnGammaReset;
        private Panel panel1;
        private Panel panel2;
        private Button btnBrightnessReset;
        /// <summary>
        /// Ayarların yüklenmesini çağıran, dışarıdan atanan işlev
        /// </summary>
        public Action<Action> UiDispatcher;
        /// <summary>
        /// Aygıt tarafından belirlenen aydınlık değerleri
        /// </summary>
        private byte[] _Brightnesses;
        /// <summary>
        /// Kaydedilmiş aydınlık adımı
        /// </summary>
        public int SavedBrightness;
        /// <summary>
        /// Sınıfın çalıştığı aygıt tarafından belirlenen gamma değeri
        /// </summary>
        private int InitialGamma;
        /// <summary>
        /// Yüklenen ayarlar
        /// </summary>
        private SettingsState _Settings = new SettingsState();
        /// <summary>
        /// Kullanılan kaynakları temizleme
        /// </summary>
        /// <param name="disposing">Yönetilen kaynaklar temizlenmesi gerekiyorsa <see langword="true"/> değilse <see langword="false"/></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Tasarımcı desteği gerekli metot. 
        /// Bu metodun içeriğini kod düzenleyici ile değiştirmeyin.
        /// </summary>
        private void InitializeComponent()
        {
            this.brightnessTrackBar = new System.Windows.Forms.TrackBar();
            this.pictureSun = new System.Windows.Forms.PictureBox();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.lblBrightness = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.GammaTrackBar = new System.Windows.Forms.TrackBar();
            this.label2 = new System.Windows.Forms.Label();
            this.btnGammaReset = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnBrightnessReset = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.brightnessTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureSun)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GammaTrackBar)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // brightnessTrackBar
            // 
            this.brightnessTrackBar.BackColor = System.Drawing.SystemColors.Control;
            this.brightnessTrackBar.LargeChange = 1;
            this.brightnessTrackBar.Location = new System.Drawing.Point(45, 8);
            this.brightnessTrackBar.Maximum = 100;
            this.brightnessTrackBar.Name = StringTable.GetString4();
            this.brightnessTrackBar.Size = new System.Drawing.Size(261, 45);
            this.brightnessTrackBar.TabIndex = 0;
            this.brightnessTrackBar.TickFrequency = 10;
            this.brightnessTrackBar.ValueChanged += new System.EventHandler(this.brightnessTrackBar_ValueChanged);
            // 
            // pictureSun
            // 
            this.pictureSun.Image = GalroNix.FenriLor.ScreenBrightnessApp.Properties.Resources.sonne_2;
            this.pictureSun.Location = new System.Drawing.Point(3, 3);
            this.pictureSun.Name = StringTable.GetString5();
            this.pictureSun.Size = new System.Drawing.Size(34, 30);
            this.pictureSun.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureSun.TabIndex = 1;
            this.pictureSun.TabStop = false;
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = StringTable.GetString6();
            this.toolStripMenuItem1.Size = new System.Drawing.Size(32, 19);
            // 
            // lblBrightness
            // 
            this.lblBrightness.AutoSize = true;
            this.lblBrightness.Location = new System.Drawing.Point(312, 13);
            this.lblBrightness.Name = StringTable.GetString7();
            this.lblBrightness.Size = new System.Drawing.Size(11, 12);
            this.lblBrightness.TabIndex = 2;
            this.lblBrightness.Text = "%";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 8);
            this.label1.Name = StringTable.GetString9();
            this.label1.Size = new System.Drawing.Size(35, 12);
            this.label1.TabIndex = 5;
            this.label1.Text = "Gamma";
            // 
            // GammaTrackBar
            // 
            this.GammaTrackBar.LargeChange = 1;
            this.GammaTrackBar.Location = new System.Drawing.Point(44, 3);
            this.GammaTrackBar.Maximum = 256;
            this.GammaTrackBar.Minimum = 1;
            this.GammaTrackBar.Name = StringTable.GetString11();
            this.GammaTrackBar.Size = new System.Drawing.Size(262, 45);
            this.GammaTrackBar.TabIndex = 3;
            this.GammaTrackBar.TickFrequency = 10;
            this.GammaTrackBar.Value = 1;
            this.GammaTrackBar.ValueChanged += new System.EventHandler(this.GammaTrackBar_ValueChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(312, 8);
            this.label2.Name = StringTable.GetString12();
            this.label2.Size = new System.Drawing.Size(35, 12);
            this.label2.TabIndex = 5;
            this.label2.Text = "Gamma";
            // 
            // btnGammaReset
            // 
            this.btnGammaReset.Location = new System.Drawing.Point(371, 3);
            this.btnGammaReset.Name = StringTable.GetString13();
            this.btnGammaReset.Size = new System.Drawing.Size(75, 23);
            this.btnGammaReset.TabIndex = 6;
            this.btnGammaReset.Text = "Reset";
            this.btnGammaReset.UseVisualStyleBackColor = true;
            this.btnGammaReset.Click += new System.EventHandler(this.btnGammaReset_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.GammaTrackBar);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.btnGammaReset);
            this.panel1.Location = new System.Drawing.Point(12, 81);
            this.panel1.Name = StringTable.GetString15();
            this.panel1.Size = new System.Drawing.Size(449, 53);
            this.panel1.TabIndex = 7;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.pictureSun);
            this.panel2.Controls.Add(this.brightnessTrackBar);
            this.panel2.Controls.Add(this.lblBrightness);
            this.panel2.Controls.Add(this.btnBrightnessReset);
            this.panel2.Location = new System.Drawing.Point(12, 12);
            this.panel2.Name = StringTable.GetString16();
            this.panel2.Size = new System.Drawing.Size(449, 52);
            this.panel2.TabIndex = 8;
            // 
            // btnBrightnessReset
            // 
            this.btnBrightnessReset.Location = new System.Drawing.Point(369, 8);
            this.btnBrightnessReset.Name = StringTable.GetString17();
            this.btnBrightnessReset.Size = new System.Drawing.Size(75, 23);
            this.btnBrightnessReset.TabIndex = 6;
            this.btnBrightnessReset.Text = "Reset";
            this.btnBrightnessReset.UseVisualStyleBackColor = true;
            this.btnBrightnessReset.Click += new System.EventHandler(this.btnBrightnessReset_Click);
            // 
            // ScreenBrightnessForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(473, 130);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = StringTable.GetString18();
            this.ShowInTaskbar = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = StringTable.GetString19();
            this.TopMost = true;
            this.ShowIcon = false;
            ((System.ComponentModel.ISupportInitialize)(this.brightnessTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureSun)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GammaTrackBar)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:GalroNix.FenriLor.ScreenApps.ScreenBrightnessForm"/> 
        /// </summary>
        public ScreenBrightnessForm()
        {
            InitializeComponent();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // The load runs through UiDispatcher when one is set, otherwise directly; the two bind
            // calls below read _Settings, so they come after it.
            if (this.UiDispatcher != null)
            {
                this.UiDispatcher.Invoke(this.GetSaveData);
            }
            else
                this.GetSaveData();

            this.BindGammaTrackBar();
            this.BindBrightnessLevels();
        }

        private void GetSaveData()
        {
            // GetBrightnessLevels also caches the levels inside BrightnessService, and
            // GetCurrentLevelIndex searches that cache, so this call must come first; with no
            // levels, Brightness keeps its default of 0.
            _Settings.Levels = BrightnessService.GetBrightnessLevels();
            if(_Settings.Levels.Length != 0)
                _Settings.Brightness = BrightnessService.GetCurrentLevelIndex();
            // The gamma read returns Red[1] minus 128 of the current ramp; a ramp written by
            // GammaControl.SetBrightness(v) has Red[1] = 1 × (v + 128), so it reads back v, e.g.
            // 100 gives 228 and returns 100.
            _Settings.Gamma = GammaControl.GetBrightness();
        }
        private void BindBrightnessLevels()
        {
            if (_Settings == null)
                _Brightnesses = BrightnessService.GetBrightnessLevels(); //get actual screen brightness steps from current monitor device
            else
                _Brightnesses = _Settings.Levels; //get saved screen brightness settings

            // An empty array also comes back when the WMI query failed, so in that case too the
            // brightness controls are greyed out and left unbound.
            if (_Brightnesses.Length == 0)
            {
                this.panel2.Enabled = false; //windows do not support Screen Brightness setting devices
                return;
            }

            this.panel2.Enabled = true;

            // With 101 levels, ticks fall every 10 steps.
            this.brightnessTrackBar.TickFrequency = _Brightnesses.Length / 10;
            // Maximum is the last index, so every slider value indexes _Brightnesses in the change
            // handler, e.g. 101 levels give 0..100. It is set before BindBrightnessTrackBar
            // assigns Value, which must lie within Minimum..Maximum or the TrackBar throws.
            this.brightnessTrackBar.Maximum = _Brightnesses.Length - 1;
            this.brightnessTrackBar.Update();
            this.brightnessTrackBar.Refresh();

            this.BindBrightnessTrackBar();
        }
        private void BindBrightnessTrackBar()
        {
            if (_Settings == null)
                SavedBrightness = BrightnessService.GetCurrentLevelIndex();
            else
                SavedBrightness = _Settings.Brightness;

                // Assigning a new value fires brightnessTrackBar_ValueChanged, which writes that
                // level back to the device; SavedBrightness is also what the Reset button returns
                // to.
                this.brightnessTrackBar.Value = SavedBrightness; //bind last screen brightness setting from step value
        }
        /// <summary>
        /// Picks one of three sun images by a percent level and writes the label, e.g. 50 falls in
        /// the 25..74 band and gives sonne_1 with "50%".
        /// </summary>
        private void GetSunImage(int value)
        {
            if (value < 25)
                this.pictureSun.Image = Resources.sonne_2;
            else if (value < 75)
                this.pictureSun.Image = Resources.sonne_1;
            else
                this.pictureSun.Image = Resources.sonne;
            this.lblBrightness.Text = value.ToString() + "%";
        }

        /// <summary>
        /// Aygıt üzerinden aydınlık değeri artırma veya azaltma metodu
        /// </summary>
        private void brightnessTrackBar_ValueChanged(object sender, EventArgs e)
        {
            // The slider holds an index, not a brightness: the level byte at that index is both
            // sent to the device and shown, e.g. index 3 over {0,25,50,75,100} sets 75.
            BrightnessService.SetBrightness(_Brightnesses[this.brightnessTrackBar.Value]);
            this.GetSunImage( _Brightnesses[this.brightnessTrackBar.Value]);
        }
        private void btnBrightnessReset_Click(object sender, EventArgs e)
        {
            // Moving the slider back fires the change handler, so the saved level is reapplied to
            // the device; nothing happens if the slider is already there.
            this.brightnessTrackBar.Value = SavedBrightness;
        }

        private void BindGammaTrackBar()
        {
            if (_Settings == null)
                InitialGamma = GammaControl.GetBrightness();
            else
                InitialGamma = _Settings.Gamma;

            // The value must be in the slider's 1..256 range. A change fires
            // GammaTrackBar_ValueChanged, which rewrites the ramp with it, while InitialGamma
            // stays as the Reset target.
            this.GammaTrackBar.Value = InitialGamma;
        }
        /// <summary>
        /// Gamma değerini artırma veya azaltma metodu
        /// </summary>
        private void GammaTrackBar_ValueChanged(object sender, EventArgs e)
        {
            // GammaControl.SetBrightness writes a ramp only for values in 1..256, which the
            // slider's range already enforces; label2 shows the raw slider value.
            GammaControl.SetBrightness(GammaTrackBar.Value);
            label2.Text = GammaTrackBar.Value.ToString();
        }
        private void btnGammaReset_Click(object sender, EventArgs e)
        {
            this.GammaTrackBar.Value = InitialGamma;
        }
    }
}
