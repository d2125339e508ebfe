/*
 * Borderless splash window that shows the version. Its Load reads the settings file into clsCommon
 * and then starts a 1500 ms timer. The timer's first tick closes the window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ImageSynthesis {
    /// <summary>
    /// 起動画面：バージョンを表示し、設定ファイルを読み込んで、しばらくすると自動で閉じる。
    /// </summary>
    public class frm000_Startup : Form {
        private Label lblVersion;
        private Timer timer1;

        public frm000_Startup() {
            InitializeComponent();
        }

        private void InitializeComponent() {
            this.lblVersion = new Label();
            this.timer1 = new Timer();
            this.SuspendLayout();
            // 
            // lblVersion
            // 
            this.lblVersion.Dock = DockStyle.Fill;
            this.lblVersion.Font = new Font(this.Font.FontFamily, 16F, FontStyle.Bold);
            this.lblVersion.TextAlign = ContentAlignment.MiddleCenter;
            this.lblVersion.Text = clsCommon.gVersion_String;
            // 
            // timer1
            // 
            this.timer1.Interval = 1500;
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            // 
            // frm000_Startup
            // 
            this.BackColor = Color.FromArgb(192, 192, 255);
            this.ClientSize = new Size(400, 150);
            this.Controls.Add(this.lblVersion);
            this.FormBorderStyle = FormBorderStyle.None;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = clsCommon.gVersion_String;
            this.Load += new EventHandler(this.frm000_Startup_Load);
            this.ResumeLayout(false);
        }

        private void frm000_Startup_Load(object sender, EventArgs e) {
            //前回のパスを読み込む
            clsCreateIniFile.ReadIniSystem_Key();
            // The timer starts only after the read, so the delay counts from when loading the
            // settings ends.
            timer1.Start();
        }

        private void timer1_Tick(object sender, EventArgs e) {
            // Stopping first keeps a second tick from calling Close again.
            timer1.Stop();
            this.Close();
        }

        protected override void Dispose(bool disposing) {
            if (disposing) {
                timer1.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
