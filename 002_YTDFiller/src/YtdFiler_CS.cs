/*
 * Builds a yearly outdoor temperature and humidity text file (.ytd) from data loaded through a
 * dialog, and can then register that file in a folder under the user's application data. The load
 * menu opens SelectBlkDLG and, on OK, copies its two arrays, name, start year, range and four
 * integer values into this form's fields and sets svRec. With svRec set, the AutoAC item asks for
 * a path and writes a header, the temperature block and the humidity block in Shift_JIS, then
 * records the path and sets autoRec. With autoRec set, the registration item copies that file into
 * the AutoACJ folder, deletes the original and closes the form, so the calls must run load, then
 * write, then register.
 */
using System;
using System.Windows.Forms;

namespace YTDFiller
{
    public class YtdFiler_CS : Form
    {
        #region  グローバル定義

        private string f_Name;
        private int f_Start_y;
        private int f_Range;
        public string f_szSaveDir;
        /// <summary>
        /// GetTData reads the first index 0-23 and the second 0-11, and only ever reads third index
        /// 0; GetHData reads f_Hdata the same way.
        /// </summary>
        private double[,,] f_Tdata = new double[24, 12, 11];
        private int[,,] f_Hdata = new int[24, 12, 11];
        private int f_keidof;
        private int f_keidod;
        private int f_idof;
        private int f_idod;
        /// <summary>
        /// Set only when the load dialog returns OK; the AutoAC item refuses to write a file until
        /// then.
        /// </summary>
        private bool svRec;
        /// <summary>
        /// Set only after WriteAllText succeeds; the registration item refuses to copy until then,
        /// and a failed write leaves it as it was.
        /// </summary>
        private bool autoRec;
        private string f_szYtdFile;             //作成した.ytdファイル
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem 年間データ読み込みToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 気象庁ホームページToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem アメダスデータ読み込みToolStripMenuItem;
        private System.Windows.Forms.WebBrowser webBrowser1;
        private System.Windows.Forms.ToolStripMenuItem データファイル作成ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 自動ファイ作成ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem autoAC自動データToolStripMenuItem;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.ToolStripMenuItem 終了ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem autoACJに自動登録ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem バージョン情報ToolStripMenuItem;
        #endregion

        #region Windows フォーム デザイナーで生成されたコード
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public YtdFiler_CS()
        {
            //
            // Windows フォーム デザイナ サポントに必要です。
            //
            InitializeComponent();
        }

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds two top menus, data creation and file creation, wires each item to its handler
        /// and fills the area below the menu with the browser.
        /// </summary>
        private void InitializeComponent()
        {
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.年間データ読み込みToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.気象庁ホームページToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.アメダスデータ読み込みToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.終了ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.データファイル作成ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.自動ファイ作成ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.autoAC自動データToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.autoACJに自動登録ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.バージョン情報ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.年間データ読み込みToolStripMenuItem,
            this.データファイル作成ToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(800, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // 年間データ読み込みToolStripMenuItem
            // 
            this.年間データ読み込みToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.気象庁ホームページToolStripMenuItem,
            this.アメダスデータ読み込みToolStripMenuItem,
            this.終了ToolStripMenuItem});
            this.年間データ読み込みToolStripMenuItem.Name = "年間データ読み込みToolStripMenuItem";
            this.年間データ読み込みToolStripMenuItem.Size = new System.Drawing.Size(69, 20);
            this.年間データ読み込みToolStripMenuItem.Text = "データ作成";
            // 
            // 気象庁ホームページToolStripMenuItem
            // 
            this.気象庁ホームページToolStripMenuItem.Name = "気象庁ホームページToolStripMenuItem";
            this.気象庁ホームページToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.気象庁ホームページToolStripMenuItem.Text = "気象庁ホームページ";
            this.気象庁ホームページToolStripMenuItem.Click += new System.EventHandler(this.気象庁ホームページToolStripMenuItem_Click);
            // 
            // アメダスデータ読み込みToolStripMenuItem
            // 
            this.アメダスデータ読み込みToolStripMenuItem.Name = "アメダスデータ読み込みToolStripMenuItem";
            this.アメダスデータ読み込みToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.アメダスデータ読み込みToolStripMenuItem.Text = "アメダスデータ読み込み";
            this.アメダスデータ読み込みToolStripMenuItem.Click += new System.EventHandler(this.アメダスデータ読み込みToolStripMenuItem_Click);
            // 
            // 終了ToolStripMenuItem
            // 
            this.終了ToolStripMenuItem.Name = "終了ToolStripMenuItem";
            this.終了ToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.終了ToolStripMenuItem.Text = "終了";
            this.終了ToolStripMenuItem.Click += new System.EventHandler(this.終了ToolStripMenuItem_Click);
            // 
            // データファイル作成ToolStripMenuItem
            // 
            this.データファイル作成ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.自動ファイ作成ToolStripMenuItem,
            this.autoAC自動データToolStripMenuItem,
            this.autoACJに自動登録ToolStripMenuItem,
            this.バージョン情報ToolStripMenuItem});
            this.データファイル作成ToolStripMenuItem.Name = "データファイル作成ToolStripMenuItem";
            this.データファイル作成ToolStripMenuItem.Size = new System.Drawing.Size(77, 20);
            this.データファイル作成ToolStripMenuItem.Text = "ファイル作成";
            // 
            // 自動ファイ作成ToolStripMenuItem
            // 
            this.自動ファイ作成ToolStripMenuItem.Name = "自動ファイ作成ToolStripMenuItem";
            this.自動ファイ作成ToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.自動ファイ作成ToolStripMenuItem.Text = "年間平均値表示";
            this.自動ファイ作成ToolStripMenuItem.Click += new System.EventHandler(this.自動ファイ作成ToolStripMenuItem_Click);
            // 
            // autoAC自動データToolStripMenuItem
            // 
            this.autoAC自動データToolStripMenuItem.Name = "autoAC自動データToolStripMenuItem";
            this.autoAC自動データToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.autoAC自動データToolStripMenuItem.Text = "AutoAC自動データ作成";
            this.autoAC自動データToolStripMenuItem.Click += new System.EventHandler(this.autoAC自動データToolStripMenuItem_Click);
            // 
            // autoACJに自動登録ToolStripMenuItem
            // 
            this.autoACJに自動登録ToolStripMenuItem.Name = "autoACJに自動登録ToolStripMenuItem";
            this.autoACJに自動登録ToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.autoACJに自動登録ToolStripMenuItem.Text = "AutoACJ登録";
            this.autoACJに自動登録ToolStripMenuItem.Click += new System.EventHandler(this.autoACJに自動登録ToolStripMenuItem_Click);
            // 
            // webBrowser1
            // 
            this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser1.Location = new System.Drawing.Point(0, 24);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new System.Drawing.Size(800, 426);
            this.webBrowser1.TabIndex = 1;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // バージョン情報ToolStripMenuItem
            // 
            this.バージョン情報ToolStripMenuItem.Name = "バージョン情報ToolStripMenuItem";
            this.バージョン情報ToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.バージョン情報ToolStripMenuItem.Text = "バージョン情報";
            this.バージョン情報ToolStripMenuItem.Click += new System.EventHandler(this.バージョン情報ToolStripMenuItem_Click);
            // 
            // YtdFiler_CS
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Controls.Add(this.webBrowser1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "YtdFiler_CS";
            this.Text = "年間外気温度(.ytd)データ作成";
            this.Load += new System.EventHandler(this.YtdFiler_CS_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #region エベント・メソッドなど

        /// <summary>
        /// フォーム初期化
        /// </summary>
        private void YtdFiler_CS_Load(object sender, EventArgs e)
        {
            // Replaces the 800x450 client size set in InitializeComponent.
            this.ClientSize = new System.Drawing.Size(1100, 700);
            this.webBrowser1.Navigate(new Uri("http://www.startpage.example/home"));
            Set_SaveDir();//データ作成ファイル場所設定
            Set_WorkDir();//AutoAC/AutoACJ用フォルダ設定
        }

        /// <summary>
        /// 気象庁へWebBowserを移動させる
        /// </summary>
        private void 気象庁ホームページToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.webBrowser1.Navigate
                       (new Uri("http://www.data.jma.go.jp/obd/stats/etrn/index.php"));
        }
        /// <summary>
        /// SelectBlkダイアログを読み込みアメダスデータを取得する
        /// </summary>
        private void アメダスデータ読み込みToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The dialog is disposed whether or not it returns OK; on cancel the fields and svRec
            // keep their previous values.
            SelectBlkDLG frm = new SelectBlkDLG();
            frm.f_szSaveDir = Set_SaveDir();
            if (frm.ShowDialog() == DialogResult.OK)
            {
                this.f_Tdata = frm.f_Tdata;
                this.f_Hdata = frm.f_Hdata;
                this.f_Name = frm.f_Name;
                this.f_Start_y = frm.f_Start_y;
                this.f_Range = frm.f_Range;
                f_idod = frm.f_idod;
                f_idof = frm.f_idof;
                f_keidod = frm.f_keidod;
                f_keidof = frm.f_keidof;
                svRec = true;
            }
            frm.Dispose();
        }
        /// <summary>
        /// RecordSheetを読み込み自動で各項目の平均データを表示する。
        /// </summary>
        private void 自動ファイ作成ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // If nothing has been loaded yet, the sheet gets the initial zero-filled arrays and a
            // null name.
            RecordSheet frm = new RecordSheet();
            frm.f_Tdata = this.f_Tdata;
            frm.f_Hdata = this.f_Hdata;
            frm.f_Name = this.f_Name;
            frm.f_Start_y = this.f_Start_y;
            frm.f_Range = this.f_Range;
            frm.ShowDialog();
            frm.Dispose();
        }
        /// <summary>
        /// 保存先に.ytdファイルを作成する
        /// </summary>
        private void autoAC自動データToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (svRec)
            {
                AutoTempDataFileSave();
            }
            else
            {
                MessageBox.Show("アメダスデータが読み込まれていません。", "警告", MessageBoxButtons.OK);
            }
        }
        /// <summary>
        /// Ytdファイル保存処理
        /// </summary>
        /// 
        private void AutoTempDataFileSave()
        {
            // The default file name is built from the station name loaded from the dialog; the
            // path chosen in the save dialog is kept for the copy into the AutoACJ folder.
            string szACM = this.Set_SaveDir() + "\\" + f_Name + ".ytd";
            SaveFileDialog p = new SaveFileDialog();
            p.Title = "保存する外気状態ファイル選択";
            p.FileName = szACM;
            p.Filter = "Ytdファイル(*ytd)|*.ytd|すべてのファイル(*.*)|*.*";
            p.OverwritePrompt = true;
            // Cancelling the dialog returns before anything is deleted or written.
            if (p.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            szACM = p.FileName;

            // Stops after the dialog, with nothing written, when the loaded name is empty.
            if (f_Name == string.Empty)
            {
                return;
            }
            // Runs outside the try block, so an exception here is not caught by the handler below.
            System.IO.File.Delete(Set_SaveDir() + "\\YtdFile.ytz");
            string gHeader = "";
            try
            {
                // The file is the header line followed by 24 temperature lines and 24 humidity
                // lines, built in that order.
                gHeader = GetHeader();
                gHeader += GetTData();
                gHeader += GetHData();
                System.IO.File.WriteAllText(szACM, gHeader, System.Text.Encoding.GetEncoding("Shift_JIS"));
                // This path, not the name typed in the dialog, is what the registration item later
                // copies and deletes.
                f_szYtdFile = szACM;
                autoRec = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

        }
        /// <summary>
        /// .ytdファイルヘッダー情報作成
        /// </summary>
        private string GetHeader()
        {
            DateTime dt = DateTime.Now;
            int curY = dt.Year;
            int curM = dt.Month;
            int curD = dt.Day;
            // Example: start year 2010 and range 10 give 2019, so the header begins "[2010～2019]"
            // followed by the name left-aligned in 8 columns.
            int endY = f_Start_y + f_Range - 1;
            string gHead = String.Format
                ("{0}[{1,-4}～{2,-4}]{3,-8}{4,-12},{5,-3},{6,-3},{7,-3},{8,-3},{9,-4},{10,-2},{11,-2},{12} ","", f_Start_y, endY, f_Name, ":自動生成ファイル", f_idod, f_idof, f_keidod, f_keidof, curY, curM, curD, "");
            // The header ends with a bare "\n", while the data lines built below end with "\r\n".
            gHead += "\n";
            return gHead;
        }
        /// <summary>
        /// .ytdファイル外気データ作
        /// </summary>
        private string GetTData()
        {
            // Appending to a null string with += acts like appending to an empty one, so the first
            // value needs no special case.
            string fText = null;

            for (int r = 0; r <= 11; r++)
            {
                for (int c = 0; c <= 23; c++)
                {
                    double d = f_Tdata[c, r, 0];
                    fText += string.Format("{0,-5:0.0},", d);
                    // Splits each row of 24 values into two lines of 12, each value followed by a
                    // comma; for example 12.34 is written as "12.3 ,".
                    if (c == 11)
                        fText += "\r\n";
                }
                // Ends the second half-row, so the 12 rows produce 24 lines with no blank lines
                // between them.
                fText += "\r\n";
            }
            return fText;
        }
        /// <summary>
        /// .ytdファイル外気データ作
        /// </summary>
        private string GetHData()
        {
            string fText = null;
            for (int r = 0; r <= 11; r++)
            {
                for (int c = 0; c <= 23; c++)
                {
                    double d = f_Hdata[c, r, 0];
                    // The integer is widened to double and printed with no decimals, left-aligned
                    // in 5 columns; for example 65 becomes "65   ,".
                    fText += string.Format("{0,-5:0},", d);

                    if (c == 11)
                        fText += "\r\n";
                }
                fText += "\r\n";
            }
            return fText;
        }
        /// <summary>
        /// SaveDir設定
        /// </summary>
        private string Set_SaveDir()
        {
            // Returns the user's Documents folder, used as the default save location and as the
            // dialog's save directory.
            return Environment.GetFolderPath
                       (Environment.SpecialFolder.Personal);
        }
        /// <summary>
        /// WorkDir設定
        /// </summary>
        private string Set_WorkDir()
        {
            // Returns the roaming application data folder, the base for the AutoACJ registration
            // path.
            return Environment.GetFolderPath
                               (Environment.SpecialFolder.ApplicationData);
        }

        /// <summary>
        /// 終了処理
        /// </summary>
        private void 終了ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// 作成した.ytdフアイイルをAC等登録場所へ移動させる
        /// </summary>
        private void autoACJに自動登録ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string m_szUserDir = Set_WorkDir();//AutoAC/AutoACJ用フォルダ
            if (autoRec == true)
            {
                MessageBox.Show("AutoACJの自動外気温湿度データを登録します。", "自動登録", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                string sourceFilePath = f_szYtdFile;
                // The target name comes from the loaded name, not from the file name picked in the
                // save dialog, and an existing file there is overwritten.
                string destinationFilePath = m_szUserDir + "\\Brivovia Lab\\AutoACJ\\" + f_Name + ".ytd";
                // There is no catch in this handler, so if Copy throws, the source is not deleted
                // and the form stays open.
                System.IO.File.Copy(sourceFilePath, destinationFilePath, true);
                System.IO.File.Delete(sourceFilePath);
                MessageBox.Show("AutoACJの自動外気温湿データを登録完了しました。", "登録完了", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // Closes the whole form after a successful registration.
                this.Close();
            }
            else
            {
                MessageBox.Show("年間外気データが作成されていません。", "警告", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

        }
        /// <summary>
        /// バージョン情報フォームへ遷移
        /// </summary>
        private void バージョン情報ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Shown modally and disposed once the user closes it.
            AboutBox1 p = new AboutBox1();
            p.ShowDialog();
            p.Dispose();
        }
        #endregion
    }
}
