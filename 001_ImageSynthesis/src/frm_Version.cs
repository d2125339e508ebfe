/*
 * Fixed dialog that shows the version string. OK has DialogResult.OK and is the AcceptButton, so
 * Enter or OK ends a modal ShowDialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ImageSynthesis {
    /// <summary>
    /// バージョン情報：バージョンを表示し、OK で閉じる。
    /// </summary>
    public class frm_Version : Form {
        private Label lblVersion;
        private Button btnOK;

        public frm_Version() {
            InitializeComponent();
        }

        private void InitializeComponent() {
            this.lblVersion = new Label();
            this.btnOK = new Button();
            this.SuspendLayout();
            // 
            // lblVersion
            // 
            this.lblVersion.Location = new Point(12, 20);
            this.lblVersion.Size = new Size(296, 40);
            this.lblVersion.TextAlign = ContentAlignment.MiddleCenter;
            this.lblVersion.Text = clsCommon.gVersion_String;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(122, 75);
            this.btnOK.Size = new Size(75, 25);
            this.btnOK.Text = "OK";
            // 
            // frm_Version
            // 
            this.AcceptButton = this.btnOK;
            this.ClientSize = new Size(320, 115);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "バージョン情報";
            this.ResumeLayout(false);
        }
    }
}
