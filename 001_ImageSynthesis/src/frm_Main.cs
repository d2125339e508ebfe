/*
 * Runs the main window of an image compositing tool: the user loads a base picture into a
 * MineLix.PictureBoxEx, adds picture overlays as MineLix.Annotation objects, and saves by handing
 * the control and an output path to clsTransControls.MergeImagesTrans. Three paths kept in
 * clsCommon (base, overlay, output) seed the file dialogs, are updated after each successful load
 * or save, and are written through clsCreateIniFile on save and on confirmed exit. Form1_Load
 * first checks a named mutex to keep a single instance running, then shows a modal startup form
 * before the main window appears. Six menu handlers call Sirial_Numbers and turn the control's
 * DiagnosticMode off only when it returns 1. The overlay and save items stay disabled until a base
 * picture has loaded.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using SirialNumbers;

namespace ImageSynthesis {
    /// <summary>
    /// Main window and entry point; all state lives in this instance except the paths and the
    /// latest overlay, which are static members of clsCommon.
    /// </summary>
    public class frm_Main : Form {
        private MineLix.PictureBoxEx pictureBoxEx1;
        private System.Drawing.Bitmap _InsImage = new System.Drawing.Bitmap(200, 200);

        private System.ComponentModel.Container components;
        internal System.Windows.Forms.MenuStrip MenuStrip1;
        internal System.Windows.Forms.ToolStripMenuItem FileToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem LoadImageFileToolStripMenuItem;
        internal System.Windows.Forms.ToolStripSeparator ToolStripMenuItem1;
        internal System.Windows.Forms.ToolStripMenuItem ExitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 透過画像ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem NewTransImageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 表示ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ScreenViewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ScreenSizeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ImageSizeToolStripMenuItem;
        public Color mLineColor;
        public bool mCrosshairs = false;
        public bool mRecord = false;
        public SortedList mPoints;
        public int mPointCount = 0;
        public float mAngle = 0;
        /// <summary>
        /// Bitmap the form owns for the current base picture; it is also what pictureBoxEx1.Image
        /// points at, and the load handler disposes the previous one.
        /// </summary>
        public Bitmap mImageMaster;
        /// <summary>
        /// Initialised from integer Points through the implicit Point to PointF conversion, so each
        /// starts at (0, 0).
        /// </summary>
        public PointF mPointS = new Point(0, 0);
        public PointF mPointE = new Point(0, 0);
        public PointF mLastPoint = new Point(0, 0);
        public PointF mOffset = new Point(0, 0);
        public bool mImageMove = false;
        public bool mLeftPanel = false;
        public Form frmBoxZoom;
        public Form frmHokanSetup;
        public int Rtn;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem 設定ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 画面の背景色ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem TransColorToolStripMenuItem;
        internal System.Windows.Forms.ColorDialog ColorDialog1;
        private System.Windows.Forms.ToolStripMenuItem TransNameToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem SaveImageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem SaveImageAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.ToolStripMenuItem ヘルプToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem バージョン情報ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem トピックス検索ToolStripMenuItem;

        /// <summary>
        /// FormClosing is subscribed here, not in InitializeComponent, so the designer code does
        /// not need to know the close prompt exists.
        /// </summary>
        public frm_Main() {
            InitializeComponent();
            this.FormClosing += new FormClosingEventHandler(this.Form_FormClosing);
        }

        /// <summary>
        /// Disposes the designer container's contents only on an explicit Dispose, not from the
        /// finalizer path, then lets Form release the rest.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (this.components != null) {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Only a close started by the user through the window is confirmed; closes with any other
        /// CloseReason, such as ApplicationExitCall from the Exit menu, skip this prompt and this
        /// ini write.
        /// </summary>
        private void Form_FormClosing(object sender, FormClosingEventArgs e) {
            //ユーザーが [閉じる] ×ボタンをクリックしたのか判定 
            if (e.CloseReason == CloseReason.UserClosing) {
                //メッセージボックスを表示して終了してよいか問い合わせを行う。
                DialogResult result = MessageBox.Show
                    ("終了してもよろしいですか？", "終了確認",
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);

                //「OK」ボタンがクリックされた場合
                if (result == DialogResult.OK) {
                    // Persists the three current paths only when the user confirms, so a cancelled
                    // close writes nothing.
                    clsCreateIniFile.WriteIniSystem_Key(clsCommon.DEF_LOAD_BASEFILE, clsCommon.DEF_LOAD_TRANSFILE, clsCommon.DEF_DATA_IMAGEFILE);
                    //フォームのクローズを続行する。 
                    e.Cancel = false;
                }
                //「キャンセル」ボタンがクリックされた場合 
                else if (result == DialogResult.Cancel) {
                    //フォームのクローズを中止する。 
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Builds the menu tree (File, overlay, settings, view, help) and the fill-docked picture
        /// control, and wires each item's Click handler; Form1_Load later sets ZoomEnabled,
        /// MaximumZoom and DiagnosticMode again, so those later values are the ones in effect at
        /// runtime.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frm_Main));
            this.MenuStrip1 = new System.Windows.Forms.MenuStrip();
            this.FileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.LoadImageFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.SaveImageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SaveImageAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.ExitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.透過画像ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.NewTransImageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.TransColorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TransNameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.設定ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.画面の背景色ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.表示ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ScreenViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ScreenSizeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ImageSizeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ヘルプToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.バージョン情報ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pictureBoxEx1 = new MineLix.PictureBoxEx();
            this.ColorDialog1 = new System.Windows.Forms.ColorDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.トピックス検索ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // MenuStrip1
            // 
            this.MenuStrip1.BackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            this.MenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FileToolStripMenuItem,
            this.透過画像ToolStripMenuItem,
            this.設定ToolStripMenuItem,
            this.表示ToolStripMenuItem,
            this.ヘルプToolStripMenuItem});
            this.MenuStrip1.Location = new System.Drawing.Point(0, 0);
            this.MenuStrip1.Name = "MenuStrip1";
            this.MenuStrip1.Size = new System.Drawing.Size(615, 24);
            this.MenuStrip1.TabIndex = 3;
            this.MenuStrip1.Text = "MenuStrip1";
            // 
            // FileToolStripMenuItem
            // 
            this.FileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.LoadImageFileToolStripMenuItem,
            this.ToolStripMenuItem1,
            this.SaveImageToolStripMenuItem,
            this.SaveImageAsToolStripMenuItem,
            this.toolStripSeparator2,
            this.ExitToolStripMenuItem});
            this.FileToolStripMenuItem.Name = "FileToolStripMenuItem";
            this.FileToolStripMenuItem.Size = new System.Drawing.Size(51, 20);
            this.FileToolStripMenuItem.Text = "ファイル";
            // 
            // LoadImageFileToolStripMenuItem
            // 
            this.LoadImageFileToolStripMenuItem.Name = "LoadImageFileToolStripMenuItem";
            this.LoadImageFileToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.LoadImageFileToolStripMenuItem.Text = "画像ファイルの読み込み...";
            this.LoadImageFileToolStripMenuItem.Click += new System.EventHandler(this.LoadImageFileToolStripMenuItem_Click);
            // 
            // ToolStripMenuItem1
            // 
            this.ToolStripMenuItem1.Name = "ToolStripMenuItem1";
            this.ToolStripMenuItem1.Size = new System.Drawing.Size(187, 6);
            // 
            // SaveImageToolStripMenuItem
            // 
            this.SaveImageToolStripMenuItem.Name = "SaveImageToolStripMenuItem";
            this.SaveImageToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.SaveImageToolStripMenuItem.Text = "上書き画像保存";
            this.SaveImageToolStripMenuItem.Click += new System.EventHandler(this.SaveImageToolStripMenuItem_Click);
            // 
            // SaveImageAsToolStripMenuItem
            // 
            this.SaveImageAsToolStripMenuItem.Name = "SaveImageAsToolStripMenuItem";
            this.SaveImageAsToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.SaveImageAsToolStripMenuItem.Text = "名前を付けて画像保存";
            this.SaveImageAsToolStripMenuItem.Click += new System.EventHandler(this.SaveImageAsToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(187, 6);
            // 
            // ExitToolStripMenuItem
            // 
            this.ExitToolStripMenuItem.Name = "ExitToolStripMenuItem";
            this.ExitToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.ExitToolStripMenuItem.Text = "終　了";
            this.ExitToolStripMenuItem.Click += new System.EventHandler(this.ExitToolStripMenuItem_Click);
            // 
            // 透過画像ToolStripMenuItem
            // 
            this.透過画像ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.NewTransImageToolStripMenuItem,
            this.toolStripSeparator1,
            this.TransColorToolStripMenuItem,
            this.TransNameToolStripMenuItem});
            this.透過画像ToolStripMenuItem.Name = "透過画像ToolStripMenuItem";
            this.透過画像ToolStripMenuItem.Size = new System.Drawing.Size(65, 20);
            this.透過画像ToolStripMenuItem.Text = "透過画像";
            // 
            // NewTransImageToolStripMenuItem
            // 
            this.NewTransImageToolStripMenuItem.Name = "NewTransImageToolStripMenuItem";
            this.NewTransImageToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.NewTransImageToolStripMenuItem.Text = "新規透過画像";
            this.NewTransImageToolStripMenuItem.Click += new System.EventHandler(this.新規透過画像ToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(149, 6);
            // 
            // TransColorToolStripMenuItem
            // 
            this.TransColorToolStripMenuItem.Name = "TransColorToolStripMenuItem";
            this.TransColorToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.TransColorToolStripMenuItem.Text = "透過色...";
            this.TransColorToolStripMenuItem.Click += new System.EventHandler(this.透過ToolStripMenuItem_Click);
            // 
            // TransNameToolStripMenuItem
            // 
            this.TransNameToolStripMenuItem.Name = "TransNameToolStripMenuItem";
            this.TransNameToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.TransNameToolStripMenuItem.Text = "透過名称の表示";
            this.TransNameToolStripMenuItem.Click += new System.EventHandler(this.TransNameToolStripMenuItem_Click);
            // 
            // 設定ToolStripMenuItem
            // 
            this.設定ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.画面の背景色ToolStripMenuItem});
            this.設定ToolStripMenuItem.Name = "設定ToolStripMenuItem";
            this.設定ToolStripMenuItem.Size = new System.Drawing.Size(41, 20);
            this.設定ToolStripMenuItem.Text = "設定";
            // 
            // 画面の背景色ToolStripMenuItem
            // 
            this.画面の背景色ToolStripMenuItem.Name = "画面の背景色ToolStripMenuItem";
            this.画面の背景色ToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.画面の背景色ToolStripMenuItem.Text = "画面の背景色...";
            this.画面の背景色ToolStripMenuItem.Click += new System.EventHandler(this.画面の背景色ToolStripMenuItem_Click);
            // 
            // 表示ToolStripMenuItem
            // 
            this.表示ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ScreenViewToolStripMenuItem});
            this.表示ToolStripMenuItem.Name = "表示ToolStripMenuItem";
            this.表示ToolStripMenuItem.Size = new System.Drawing.Size(41, 20);
            this.表示ToolStripMenuItem.Text = "表示";
            // 
            // ScreenViewToolStripMenuItem
            // 
            this.ScreenViewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ScreenSizeToolStripMenuItem,
            this.ImageSizeToolStripMenuItem});
            this.ScreenViewToolStripMenuItem.Name = "ScreenViewToolStripMenuItem";
            this.ScreenViewToolStripMenuItem.Size = new System.Drawing.Size(118, 22);
            this.ScreenViewToolStripMenuItem.Text = "画面表示";
            // 
            // ScreenSizeToolStripMenuItem
            // 
            this.ScreenSizeToolStripMenuItem.Name = "ScreenSizeToolStripMenuItem";
            this.ScreenSizeToolStripMenuItem.Size = new System.Drawing.Size(147, 22);
            this.ScreenSizeToolStripMenuItem.Text = "画面サイズ表示";
            this.ScreenSizeToolStripMenuItem.Click += new System.EventHandler(this.ScreenSizeToolStripMenuItem_Click);
            // 
            // ImageSizeToolStripMenuItem
            // 
            this.ImageSizeToolStripMenuItem.Name = "ImageSizeToolStripMenuItem";
            this.ImageSizeToolStripMenuItem.Size = new System.Drawing.Size(147, 22);
            this.ImageSizeToolStripMenuItem.Text = "画像サイズ表示";
            this.ImageSizeToolStripMenuItem.Click += new System.EventHandler(this.ImageSizeToolStripMenuItem_Click);
            // 
            // ヘルプToolStripMenuItem
            // 
            this.ヘルプToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.トピックス検索ToolStripMenuItem,
            this.バージョン情報ToolStripMenuItem});
            this.ヘルプToolStripMenuItem.Name = "ヘルプToolStripMenuItem";
            this.ヘルプToolStripMenuItem.Size = new System.Drawing.Size(46, 20);
            this.ヘルプToolStripMenuItem.Text = "ヘルプ";
            // 
            // バージョン情報ToolStripMenuItem
            // 
            this.バージョン情報ToolStripMenuItem.Name = "バージョン情報ToolStripMenuItem";
            this.バージョン情報ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.バージョン情報ToolStripMenuItem.Text = "バージョン情報";
            this.バージョン情報ToolStripMenuItem.Click += new System.EventHandler(this.バージョン情報ToolStripMenuItem_Click);
            // 
            // pictureBoxEx1
            // 
            this.pictureBoxEx1.AutoScroll = true;
            this.pictureBoxEx1.AutoScrollMinSize = new System.Drawing.Size(800, 600);
            this.pictureBoxEx1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxEx1.DiagnosticMode = true;
            this.pictureBoxEx1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBoxEx1.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxEx1.MaximumZoom = 1F;
            this.pictureBoxEx1.Name = "pictureBoxEx1";
            this.pictureBoxEx1.Size = new System.Drawing.Size(615, 429);
            this.pictureBoxEx1.TabIndex = 2;
            this.pictureBoxEx1.ZoomEnabled = false;
            // 
            // トピックス検索ToolStripMenuItem
            // 
            this.トピックス検索ToolStripMenuItem.Name = "トピックス検索ToolStripMenuItem";
            this.トピックス検索ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.トピックス検索ToolStripMenuItem.Text = "トピックス検索";
            this.トピックス検索ToolStripMenuItem.Click += new System.EventHandler(this.トピックス検索ToolStripMenuItem_Click);
            // 
            // frm_Main
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(615, 429);
            this.Controls.Add(this.MenuStrip1);
            this.Controls.Add(this.pictureBoxEx1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frm_Main";
            this.Text = "PictureBoxEx Test Application";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.MenuStrip1.ResumeLayout(false);
            this.MenuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        // アプリケーションのメイン エントリ ポイントです。
        [STAThread]
        static void Main() {
            // Visual styles must be enabled before any window is created for themed rendering to
            // apply.
            Application.EnableVisualStyles();
            // Blocks until the main form closes; Form1_Load runs inside this message loop.
            Application.Run(new frm_Main());
        }

        #region "SIRIAL NUMBER RESERVATION CODE"
        /// <summary>
        /// Named, not initially owned, so a second process that opens the same name sees it already
        /// held by the first.
        /// </summary>
        static System.Threading.Mutex mutex = new System.Threading.Mutex(false, "ImageSynthesis");
        /// <summary>
        /// One checker instance is shared by every handler that calls Sirial_Numbers.
        /// </summary>
        private SirialNumbers.clsSirialNumbers SirialNumber = new SirialNumbers.clsSirialNumbers();
        #endregion

        /// <summary>
        /// Order matters: the instance check must run before anything is shown, and the startup
        /// form must close before the window is maximised and the paths defaulted.
        /// </summary>
        private void Form1_Load(object sender, System.EventArgs e) {
            // A zero timeout makes WaitOne return at once; false means another process already
            // owns the mutex.
            if (!mutex.WaitOne(0, false)) {
                // Application.Exit only posts the shutdown, so the return below is what stops the
                // rest of this handler from running.
                Application.Exit();
                return;
            }

            //初期 Version 表示
            this.Visible = false;
            // 起動画面の間、メイン画面は Visible = false で隠す（ShowInTaskbar は変えない：Mono では
            // 変更でウィンドウが作り直され、Form1_Load がもう一度走る）。
            Form f = new frm000_Startup();
            // ShowDialog blocks here until the startup form closes, keeping the main window hidden
            // meanwhile.
            f.ShowDialog();
            // A form shown with ShowDialog is not disposed on close, so it is released explicitly.
            f.Dispose();
            this.Visible = true;
            // Brings the main window to the front once the startup form is gone.
            Activate();

            this.WindowState = FormWindowState.Maximized;
            // The title bar shows the version string instead of the designer's caption.
            this.Text = clsCommon.gVersion_String;

            // Writes the three paths as they stand at this point, before the empty ones below are
            // replaced with defaults.
            clsCreateIniFile.WriteIniSystem_Key(clsCommon.DEF_LOAD_BASEFILE, clsCommon.DEF_LOAD_TRANSFILE, clsCommon.DEF_DATA_IMAGEFILE);
            // Trim makes a path of only spaces count as empty; for example an empty base path
            // becomes the application folder plus \SampleData\BaseFile.bmp.
            if (clsCommon.DEF_LOAD_BASEFILE.Trim() == "") {
                clsCommon.DEF_LOAD_BASEFILE = clsCommon.Get_AppPath() + "\\SampleData\\BaseFile.bmp";
            }
            if (clsCommon.DEF_LOAD_TRANSFILE.Trim() == "") {
                clsCommon.DEF_LOAD_TRANSFILE = clsCommon.Get_AppPath() + "\\SampleData\\TransFile.bmp";
            }
            if (clsCommon.DEF_DATA_IMAGEFILE.Trim() == "") {
                // The default output goes to the desktop as OutFile.bmp.
                clsCommon.DEF_DATA_IMAGEFILE = clsCommon.Get_DesktopPath() + "\\OutFile.bmp";
            }

            //透過名称選択
            TransNameToolStripMenuItem.Checked = pictureBoxEx1.TransNameEnabled;

            //画面サイズ表示
            ScreenSizeToolStripMenuItem_Click(sender, e);

            //透過画像 NOT
            NewTransImageToolStripMenuItem.Enabled = false;

            //上書き保存 NOT
            SaveImageToolStripMenuItem.Enabled = false;

            //名前を付けて保存
            SaveImageAsToolStripMenuItem.Enabled = false;

            // ユーザー設定

            // 枠を表示しない。
            pictureBoxEx1.BorderStyle = BorderStyle.None;

            //ズームしない。
            //変更可能な場合は、True
            pictureBoxEx1.ZoomEnabled = false;

            // 許可される最大ズーム、1.0 = 100%
            pictureBoxEx1.MaximumZoom = 1.0F;

            // ラベルとコントロールの境界線を表示。
            pictureBoxEx1.DiagnosticMode = true;

        }
        #region "基本画像の読み込み"
        /// <summary>
        /// 基本画像ファイルの読み込み処理
        /// </summary>
        private void LoadImageFileToolStripMenuItem_Click(object sender, System.EventArgs e) {
            //シリアル番号の確認
            int Rtn = SirialNumber.Sirial_Numbers(clsCommon._TyrSirialGrup, ref clsCommon._SirialSubNumber);
            // DiagnosticMode is forced on first, so every return value other than 1 leaves it on;
            // the same pattern is repeated in the other checking handlers.
            pictureBoxEx1.DiagnosticMode = true;
            if (Rtn == 1) {
                pictureBoxEx1.DiagnosticMode = false;
            }

            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            // The dialog reopens in the folder of the last base picture with its name filled in.
            openFileDialog1.InitialDirectory = clsCommon.Get_Directory_Name(clsCommon.DEF_LOAD_BASEFILE);
            openFileDialog1.FileName = clsCommon.Get_File_Name(clsCommon.DEF_LOAD_BASEFILE);
            // DefaultExt is jpg while FilterIndex 1 selects the bmp filter.
            openFileDialog1.DefaultExt = "jpg";
            openFileDialog1.Filter = "Bitmap File (*.bmp)|*.bmp|Jpeg File (*.jpg)|*.jpg|Gif File (*.gif)|*.gif";
            openFileDialog1.FilterIndex = 1;
            if (openFileDialog1.ShowDialog() == DialogResult.OK) {
                // Guards against an OK result with no file selected.
                if (openFileDialog1.FileNames.Length > 0) {
                    try {
                        // The base picture is held in mImageMaster as well as shown in the
                        // control, and the point, offset and move state are reset so nothing from
                        // the previous picture carries over.
                        Bitmap oldImage = mImageMaster;
                        // If the file cannot be read as an image this throws before mImageMaster
                        // is replaced, so the previous picture and its Bitmap stay in place and
                        // the catch below only reports.
                        mImageMaster = new Bitmap(openFileDialog1.FileName);
                        pictureBoxEx1.Image = mImageMaster;
                        // 前の基本画像は、新しい画像に替わってから解放する。
                        if (oldImage != null) {
                            oldImage.Dispose();
                        }
                        // Repaints at once so the new picture replaces the old without waiting for
                        // the next paint.
                        pictureBoxEx1.Refresh();
                        mPointS = new Point(0, 0);
                        mPointE = new Point(0, 0);
                        mOffset = new Point(0, 0);
                        mLastPoint = new Point(0, 0);
                        mImageMove = false;
                        // Stored only after a successful load, so a failed load keeps the previous
                        // folder for the next dialog.
                        clsCommon.DEF_LOAD_BASEFILE = openFileDialog1.FileName;

                        //基本画像 OK
                        NewTransImageToolStripMenuItem.Enabled = true;

                        //上書き保存する
                        SaveImageToolStripMenuItem.Enabled = true;

                        //名前を付けて保存
                        SaveImageAsToolStripMenuItem.Enabled = true;
                    } catch (Exception) {
                        // Reached for any exception in the load steps, including a file that is
                        // not a supported image.
                        MessageBox.Show("正しく画像を読み込むことができませんでした。", "画像確認",
                                        MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }
                }
            }
            // The dialog is created per call, so it is disposed here whether or not a file was
            // chosen.
            openFileDialog1.Dispose();

        }
        #endregion
        #region "新規透過画像の作成"
        /// <summary>
        /// Adds one overlay per call on top of the base picture; earlier overlays stay in the
        /// control's Annotations collection.
        /// </summary>
        private void 新規透過画像ToolStripMenuItem_Click(object sender, System.EventArgs e) {
            //シリアル番号の確認
            int Rtn = SirialNumber.Sirial_Numbers(clsCommon._TyrSirialGrup, ref clsCommon._SirialSubNumber);
            // Same DiagnosticMode rule as in the base-image load handler.
            pictureBoxEx1.DiagnosticMode = true;
            if (Rtn == 1) {
                pictureBoxEx1.DiagnosticMode = false;
            }

            //基本画像があるか
            if (pictureBoxEx1.Image == null) {
                // Without a base picture there is nothing to place an overlay on.
                MessageBox.Show("先に基本画像を読み込んでください。", "新規透過画像確認",
                                MessageBoxButtons.OK, MessageBoxIcon.Stop);
                // The item is disabled here and re-enabled only by a successful base-image load.
                NewTransImageToolStripMenuItem.Enabled = false;
                return;
            }

            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            // Opens in the folder of the last overlay file rather than the base picture's folder.
            openFileDialog1.InitialDirectory = clsCommon.Get_Directory_Name(clsCommon.DEF_LOAD_TRANSFILE);
            openFileDialog1.FileName = clsCommon.Get_File_Name(clsCommon.DEF_LOAD_TRANSFILE);
            openFileDialog1.DefaultExt = "jpg";
            openFileDialog1.Filter = "Bitmap File (*.bmp)|*.bmp|Jpeg File (*.jpg)|*.jpg|Gif File (*.gif)|*.gif";
            openFileDialog1.FilterIndex = 1;
            if (openFileDialog1.ShowDialog() == DialogResult.OK) {
                if (openFileDialog1.FileNames.Length > 0) {
                    try {
                        // The overlay's caption is the chosen file's name as returned by
                        // Get_File_Name, trimmed.
                        string s = clsCommon.Get_File_Name(openFileDialog1.FileName).Trim();
                        Color transColor = Color.White;
                        // A new Font is created for each overlay and handed to that overlay's
                        // Annotation.
                        Font f = new Font("Arial Black", 22, FontStyle.Regular);
                        Color textColor = Color.Red;
                        // Every new overlay starts at (10, 24) in the control.
                        Point p = new Point(10, 24);

                        // White is passed as the overlay's transparent colour, and the new
                        // annotation is also kept in gAdd_Annote, which always points at the most
                        // recently added overlay.
                        clsCommon.gAdd_Annote = new MineLix.Annotation(
                                       new System.Drawing.Bitmap(openFileDialog1.FileName), transColor, s, f, textColor);

                        // Location is set before the overlay is added, so it is placed at its
                        // start point straight away.
                        clsCommon.gAdd_Annote.Location = p;
                        pictureBoxEx1.Annotations.Add(clsCommon.gAdd_Annote, true);
                        // Remembered only after the overlay was added, so a failure keeps the
                        // previous overlay folder.
                        clsCommon.DEF_LOAD_TRANSFILE = openFileDialog1.FileName;
                    } catch (Exception) {
                        // Any failure opening the file or building the overlay ends here, and no
                        // overlay is added.
                        MessageBox.Show("正しく透過画像を作成することができませんでした。", "新規透過画像確認",
                                        MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }
                }
            }
            // Disposed on every path, as in the base-image handler.
            openFileDialog1.Dispose();

        }
        #endregion
        #region "終了する"
        private void ExitToolStripMenuItem_Click(object sender, System.EventArgs e) {
            // Any exception from the prompt or the ini write is discarded, so the menu item then
            // does nothing.
            try {
                //メッセージボックスを表示して終了してよいか問い合わせを行う。
                DialogResult result = MessageBox.Show
                    ("終了してもよろしいですか？", "終了確認",
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);

                //「OK」ボタンがクリックされた場合
                if (result == DialogResult.OK) {
                    // Paths are saved before Exit; the FormClosing event that follows carries
                    // ApplicationExitCall, so the user is not asked a second time.
                    clsCreateIniFile.WriteIniSystem_Key(clsCommon.DEF_LOAD_BASEFILE, clsCommon.DEF_LOAD_TRANSFILE, clsCommon.DEF_DATA_IMAGEFILE);
                    Application.Exit();
                }
            } catch (Exception) {
            }
        }
        #endregion
        #region "画面の背景色"
        /// <summary>
        /// Changes only the picture control's background, not the form's black BackColor.
        /// </summary>
        private void 画面の背景色ToolStripMenuItem_Click(object sender, System.EventArgs e) {
            //シリアル番号の確認
            int Rtn = SirialNumber.Sirial_Numbers(clsCommon._TyrSirialGrup, ref clsCommon._SirialSubNumber);
            pictureBoxEx1.DiagnosticMode = true;
            if (Rtn == 1) {
                pictureBoxEx1.DiagnosticMode = false;
            }

            try {
                //カラー選択
                ColorDialog1.AllowFullOpen = true;
                ColorDialog1.AnyColor = true;
                ColorDialog1.FullOpen = true;
                // The dialog is preloaded with the current colour, so Cancel leaves the background
                // as it was.
                ColorDialog1.Color = pictureBoxEx1.BackColor;
                if (ColorDialog1.ShowDialog() == DialogResult.OK) {
                    pictureBoxEx1.BackColor = ColorDialog1.Color;
                    pictureBoxEx1.Refresh();
                }
            } catch (Exception) {
            }
        }
        #endregion
        #region "透過色"
        /// <summary>
        /// Sets the control-wide TransColor, separate from the white colour each new overlay is
        /// created with.
        /// </summary>
        private void 透過ToolStripMenuItem_Click(object sender, System.EventArgs e) {
            //シリアル番号の確認
            int Rtn = SirialNumber.Sirial_Numbers(clsCommon._TyrSirialGrup, ref clsCommon._SirialSubNumber);
            pictureBoxEx1.DiagnosticMode = true;
            if (Rtn == 1) {
                pictureBoxEx1.DiagnosticMode = false;
            }

            try {
                // The item shows a check mark only while the modal dialog is open and is cleared
                // after it closes.
                TransColorToolStripMenuItem.Checked = true;
                //カラー選択
                ColorDialog1.AllowFullOpen = true;
                ColorDialog1.AnyColor = true;
                ColorDialog1.FullOpen = true;
                // Preloaded with the current transparent colour so Cancel changes nothing.
                ColorDialog1.Color = pictureBoxEx1.TransColor;
                if (ColorDialog1.ShowDialog() == DialogResult.OK) {
                    pictureBoxEx1.TransColor = ColorDialog1.Color;
                    // Repaints so the new transparent colour takes effect at once.
                    pictureBoxEx1.Refresh();
                }
                TransColorToolStripMenuItem.Checked = false;
            } catch (Exception) {
            }
        }
        #endregion
        #region "画面表示"
        /// <summary>
        /// Also called from Form1_Load, so the window starts maximised with this item checked.
        /// </summary>
        private void ScreenSizeToolStripMenuItem_Click(object sender, System.EventArgs e) {
            try {
                ScreenSizeToolStripMenuItem.Checked = true;
                // The two size items behave as a pair: exactly one of them carries the check mark
                // after either handler runs.
                ImageSizeToolStripMenuItem.Checked = false;
                this.WindowState = FormWindowState.Maximized;
            } catch (Exception) {
            }
        }
        #endregion
        #region "画像サイズ"
        /// <summary>
        /// Sizes the window to the picture; with no image loaded Image is null, the next lines
        /// throw, and the catch leaves the window Normal with this item checked.
        /// </summary>
        private void ImageSizeToolStripMenuItem_Click(object sender, System.EventArgs e) {
            try {
                ScreenSizeToolStripMenuItem.Checked = false;
                ImageSizeToolStripMenuItem.Checked = true;
                this.WindowState = FormWindowState.Normal;
                // Adds 8 to the width and 36 to the height for the window frame; for example a 640
                // by 480 picture gives a 648 by 516 window.
                this.Width = pictureBoxEx1.Image.Width + 8;
                this.Height = pictureBoxEx1.Image.Height + 36;
                this.Refresh();
            } catch (Exception) {
            }
        }
        #endregion
        #region "透過色名称を表示する / しない"
        /// <summary>
        /// Toggles whether overlay names are drawn.
        /// </summary>
        private void TransNameToolStripMenuItem_Click(object sender, System.EventArgs e) {
            //シリアル番号の確認
            int Rtn = SirialNumber.Sirial_Numbers(clsCommon._TyrSirialGrup, ref clsCommon._SirialSubNumber);
            pictureBoxEx1.DiagnosticMode = true;
            if (Rtn == 1) {
                pictureBoxEx1.DiagnosticMode = false;
            }

            try {
                // Flips the current value; the check mark is then read back from the control so
                // menu and control cannot disagree.
                if (pictureBoxEx1.TransNameEnabled) {
                    pictureBoxEx1.TransNameEnabled = false;
                } else {
                    pictureBoxEx1.TransNameEnabled = true;
                }
                TransNameToolStripMenuItem.Checked = pictureBoxEx1.TransNameEnabled;
                // Repaints so names appear or disappear immediately.
                pictureBoxEx1.Refresh();
            } catch (Exception) {
            }
        }
        #endregion
        #region "上書き保存します。"
        /// <summary>
        /// Overwrites the remembered output file, or falls through to Save As when that path has no
        /// file name part.
        /// </summary>
        private void SaveImageToolStripMenuItem_Click(object sender, System.EventArgs e) {
            try {
                // An empty result from Get_File_Name_Without, for example a path ending in a
                // backslash, sends the user to the Save As dialog.
                if (clsCommon.Get_File_Name_Without(clsCommon.DEF_DATA_IMAGEFILE).Trim() == "") {
                    SaveImageAsToolStripMenuItem_Click(sender, e);
                } else {
                    // Passes 0 as the last argument, where Save As passes the dialog's FilterIndex
                    // (1 bmp, 2 jpg, 3 gif in filter order).
                    clsTransControls.MergeImagesTrans(pictureBoxEx1, clsCommon.DEF_DATA_IMAGEFILE, 0);
                    MessageBox.Show("画像が保存されました。", "画像保存確認",
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // The paths are written only after the merge returns without throwing.
                    clsCreateIniFile.WriteIniSystem_Key(clsCommon.DEF_LOAD_BASEFILE, clsCommon.DEF_LOAD_TRANSFILE, clsCommon.DEF_DATA_IMAGEFILE);
                }
            } catch (Exception) {
                // Any exception from the merge or the ini write is reported with this message.
                MessageBox.Show("正しく画像を保存することができませんでした。", "画像保存確認",
                                MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }
        #endregion
        #region "名前をつけて保存します。"
        /// <summary>
        /// Lets the user choose a new output file and format, then makes that file the target of
        /// later overwrite saves.
        /// </summary>
        private void SaveImageAsToolStripMenuItem_Click(object sender, System.EventArgs e) {
            try {
                // The suggested name is reset to ImageFile on every call rather than taken from
                // the last output path.
                saveFileDialog1.FileName = "ImageFile";
                saveFileDialog1.InitialDirectory = clsCommon.Get_Directory_Name(clsCommon.DEF_DATA_IMAGEFILE);
                saveFileDialog1.Filter = "Bitmap File (*.bmp)|*.bmp|Jpeg File (*.jpg)|*.jpg|Gif File (*.gif)|*.gif";
                saveFileDialog1.FilterIndex = 1;
                saveFileDialog1.Title = "保存先のファイルを選択してください";
                // Puts the process's current directory back after the dialog closes, so later
                // relative paths are unaffected by where the user browsed.
                saveFileDialog1.RestoreDirectory = true;
                // Choosing an existing file asks for confirmation before OK is returned.
                saveFileDialog1.OverwritePrompt = true;
                saveFileDialog1.CheckPathExists = true;

                if (saveFileDialog1.ShowDialog() == DialogResult.OK) {
                    // The new output path is stored only after the merge, so a failed save keeps
                    // the last one as the overwrite target.
                    clsTransControls.MergeImagesTrans(pictureBoxEx1, saveFileDialog1.FileName, saveFileDialog1.FilterIndex);
                    clsCommon.DEF_DATA_IMAGEFILE = saveFileDialog1.FileName;
                    MessageBox.Show("画像が保存されました。", "画像保存確認",
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // The paths are written only after a successful merge; on an exception the
                    // success message is skipped and a failure message is shown.
                    clsCreateIniFile.WriteIniSystem_Key(clsCommon.DEF_LOAD_BASEFILE, clsCommon.DEF_LOAD_TRANSFILE, clsCommon.DEF_DATA_IMAGEFILE);
                }
            } catch (Exception) {
                MessageBox.Show("正しく画像を保存することができませんでした。", "画像保存確認",
                                MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }
        #endregion

        #region "バージョン情報"
        /// <summary>
        /// Shows the version form modally, with the same serial check first as the other handlers.
        /// </summary>
        private void バージョン情報ToolStripMenuItem_Click(object sender, System.EventArgs e) {
            //シリアル番号の確認
            int Rtn = SirialNumber.Sirial_Numbers(clsCommon._TyrSirialGrup, ref clsCommon._SirialSubNumber);
            // Same DiagnosticMode rule as the other checking handlers.
            pictureBoxEx1.DiagnosticMode = true;
            if (Rtn == 1) {
                pictureBoxEx1.DiagnosticMode = false;
            }

            try {
                // The version form is modal and disposed as soon as it closes. ShowInTaskbar is
                // left alone: under Mono a change recreates the window and runs Form1_Load again.
                Form f = new frm_Version();
                f.ShowDialog();
                f.Dispose();
            } catch (Exception) {
            }

        }
        #endregion
        #region "トピックス検索"
        private void トピックス検索ToolStripMenuItem_Click(object sender, System.EventArgs e) {
            // Opens help.chm from the application folder at its table of contents, using a new,
            // unparented Control as the help owner.
            System.Windows.Forms.Help.ShowHelp(new Control(), clsCommon.Get_AppPath() + "\\help.chm",
                            HelpNavigator.TableOfContents, "画像合成ソフトウェア - [ヘルプ]");
        }
        #endregion

    }
}
