/*
 * Lets the user pick a city, a period of years and a day of the month. For each year and month it
 * downloads an hourly observation page, scrapes hour-by-hour temperature and humidity from the
 * saved HTML, and averages them across the years. On load it fills the city list from the country
 * data file through Items. The selected combo index then picks both that file's line, for latitude
 * and longitude, and the slot in the built-in tables f_N, f_P and f_B, for the request values, so
 * the file's line order must match the table order. Results stay in the public fields, and
 * f_szSaveDir must be set before OK is pressed because every page is saved to one file there and
 * read back from it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace YTDFiller
{
    public class SelectBlkDLG : Form
    {
        public int f_keidof;  //経度・分
        public int f_keidod;  //経度・度
        public int f_idof;  //緯度・分
        public int f_idod;  //緯度・度
        /// <summary>
        /// Parallel tables indexed like the city combo box. SetCountryBlkData fills all 48 slots,
        /// and the OK handler sends f_P and f_B as the prec_no and block_no query values.
        /// </summary>
        string[] f_N = new string[48];         //都市名 日本
        int[] f_P = new int[48];               //アメダス 日本
        int[] f_B = new int[48];               //アメダス 日本
        int f_Prec;
        int f_Block;
        /// <summary>
        /// Set by the OK handler together with f_Range. Years f_Start_y through f_Start_y + f_Range
        /// − 1 are requested.
        /// </summary>
        public int f_Start_y;
        public string f_Name;
        public int f_Range;
        public string f_szSaveDir;              //取得ファイルの保存先フォルダ
        /// <summary>
        /// Indexed as [hour 0–23, month 0–11, slot]. Slot 0 receives the average and slots 1–10
        /// hold the individual years, which is why the last dimension is 11 and the longest period
        /// is 10 years.
        /// </summary>
        public double[,,] f_Tdata = new double[24, 12, 11];  //気温・年までを入れています。
        /// <summary>
        /// Same layout as f_Tdata, but it stores whole-number values.
        /// </summary>
        public int[,,] f_Hdata = new int[24, 12, 11];  //湿度・年までを入れています。
        /// <summary>
        /// After load this holds the Items list itself rather than a copy. GetIdo_Keido reads it by
        /// combo index.
        /// </summary>
        public List<string> cty_list = new List<string>();
        private System.ComponentModel.IContainer components;


        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox comboBox_Ctry;
        private System.Windows.Forms.ComboBox comboBox_Yr;
        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.TextBox textBox_SampleDate;
        private ProgressBar progressBar1;
        private Label label_sPeed;
        private Label label5;

        public SelectBlkDLG()
        {
            this.InitializeComponent();
            f_Prec = 0;
            f_Block = 0;
            f_Name = "";
        }
 
        /// <summary>
        /// If the file can't be read or has no lines, the combo stays empty. The message then shows
        /// and the dialog closes before any SelectedIndex is set, which matters because setting
        /// index 0 on an empty combo would throw.
        /// </summary>
        private void SelectBlkDLG_Load(System.Object sender, System.EventArgs e)
        {
            Items _Cty = new Items();

            if(_Cty.CountryDataFileRead())
            {
                SetCountryNamesToList(_Cty);
            }
            if (comboBox_Ctry.Items.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show("正しい国情報データファイルが見つかりません！");
                this.Close();
                return;
            }

            // Defaults are the first city, the 3-year period at index 1, and day 15 of each month.
            SetCountryBlkData();
            comboBox_Ctry.SelectedIndex = 0;
            comboBox_Yr.SelectedIndex = 1;
            textBox_SampleDate.Text = "15";
        }

        /// <summary>
        /// Adds only the first comma field of each line as the display name. Lines after the 48th
        /// are skipped so that every combo index stays inside the 48-slot tables.
        /// </summary>
        void SetCountryNamesToList(Items it)
        {
            int i, nc;
            string[] words;

            cty_list = it.cty_list;

            for (nc = cty_list.Count(), i = 0;i < nc; i++ )
            {
                if (i >= 48) break;
                words = cty_list.ElementAt(i).Split(',');
                comboBox_Ctry.Items.Add(words[0]);
            }
        }

        // 都市名から国データをセットする。
        void SetCountryData()
        { 
            // Looks for an exact match of the Items country name in f_N and copies that slot's
            // three values. With no match the fields keep their current values.
            Items _Cty = new Items();
            string Name = _Cty.GetCountryName();

            SetCountryBlkData();

            for (int i = 0; i < 48; i++)
            {
                if (Name == f_N[i])
                {
                    f_Name = f_N[i];
                    f_Prec = f_P[i];
                    f_Block = f_B[i];
                    break;
                }
            }

        }
   
        /// <summary>
        /// Assigns fixed constants to every slot, so calling it again gives the same contents.
        /// </summary>
        public void SetCountryBlkData()
        {
           //アメダス日本
            f_N[0] = "日本-東京";
            f_P[0] = 44;
            f_B[0] = 47662;

            f_N[1] = "日本-福岡";
            f_P[1] = 82;
            f_B[1] = 47809;

            f_N[2] = "日本-大分";
            f_P[2] = 83;
            f_B[2] = 47815;

            f_N[3] = "日本-鹿児島";
            f_P[3] = 88;
            f_B[3] = 47827;

            f_N[4] = "日本-宮崎";
            f_P[4] = 87;
            f_B[4] = 47830;

            f_N[5] = "日本-熊本";
            f_P[5] = 86;
            f_B[5] = 47819;

            f_N[6] = "日本-長崎";
            f_P[6] = 84;
            f_B[6] = 47817;

            f_N[7] = "日本-佐賀";
            f_P[7] = 85;
            f_B[7] = 47813;

            f_N[8] = "日本-那覇";
            f_P[8] = 91;
            f_B[8] = 47936;
 
            f_N[9] = "日本-山口";
            f_P[9] = 81;
            f_B[9] = 47784;

            f_N[10] = "日本-松江";
            f_P[10] = 68;
            f_B[10] = 47741;

            f_N[11] = "日本-広島";
            f_P[11] = 67;
            f_B[11] = 47765;
 
            f_N[12] = "日本-岡山";
            f_P[12] = 66;
            f_B[12] = 47768;
          
            f_N[13] = "日本-鳥取";
            f_P[13] = 69;
            f_B[13] = 47746;
 
            f_N[14] = "日本-松山";
            f_P[14] = 73;
            f_B[14] = 47887;
 
            f_N[15] = "日本-愛媛";
            f_P[15] = 63;
            f_B[15] = 47769;

            f_N[16] = "日本-高知";
            f_P[16] = 74;
            f_B[16] = 47893;
    
            f_N[17] = "日本-徳島";
            f_P[17] = 71;
            f_B[17] = 47895;

            f_N[18] = "日本-高松";
            f_P[18] = 72;
            f_B[18] = 47891;
 
            f_N[19] = "日本-京都";
            f_P[19] = 61;
            f_B[19] = 47759;
          
            f_N[20] = "日本-奈良";
            f_P[20] = 64;
            f_B[20] = 47780;
      
            f_N[21] = "日本-和歌山";
            f_P[21] = 65;
            f_B[21] = 47777;
     
            f_N[22] = "日本-彦根";
            f_P[22] = 60;
            f_B[22] = 47761;

            f_N[23] = "日本-大阪";
            f_P[23] = 62;
            f_B[23] = 47772;
   
            f_N[24] = "日本-名古屋";
            f_P[24] = 51;
            f_B[24] = 47636;
 
            f_N[25] = "日本-福井";
            f_P[25] = 57;
            f_B[25] = 47616;
  
            f_N[26] = "日本-金沢";
            f_P[26] = 56;
            f_B[26] = 47605;

            f_N[27] = "日本-富山";
            f_P[27] = 55;
            f_B[27] = 47607;
        
            f_N[28] = "日本-岐阜";
            f_P[28] = 52;
            f_B[28] = 47632;

            f_N[29] = "日本-津";
            f_P[29] = 53;
            f_B[29] = 47651;

            f_N[30] = "日本-静岡";
            f_P[30] = 50;
            f_B[30] = 47656;
  
            f_N[31] = "日本-甲府";
            f_P[31] = 49;
            f_B[31] = 47638;

            f_N[32] = "日本-横浜";
            f_P[32] = 46;
            f_B[32] = 47670;

            f_N[33] = "日本-千葉";
            f_P[33] = 45;
            f_B[33] = 47682;
           //関東
            f_N[34] = "日本-水戸";
            f_P[34] = 40;
            f_B[34] = 47629;

            f_N[35] = "日本-宇都宮";
            f_P[35] = 41;
            f_B[35] = 47615;

            f_N[36] = "日本-前橋";
            f_P[36] =42;
            f_B[36] = 47624;


            f_N[37] = "日本-新潟";
            f_P[37] =54;
            f_B[37] = 47604;


           //東北
            f_N[38] = "日本-仙台";
            f_P[38] = 34;
            f_B[38] = 47590;

            f_N[39] = "日本-福島";
            f_P[39] = 36;
            f_B[39] = 47595;

            f_N[40] = "日本-山形";
            f_P[40] = 35;
            f_B[40] = 47588;

            f_N[41] = "日本-盛岡";
            f_P[41] = 33;
            f_B[41] = 47584;

            f_N[42] = "日本-秋田";
            f_P[42] = 32;
            f_B[42] = 47582;

            f_N[43] = "日本-青森";
            f_P[43] = 31;
            f_B[43] = 47575;

            //北海道
            f_N[44] = "日本-札幌";
            f_P[44] = 14;
            f_B[44] = 47412;

            f_N[45] = "日本-帯広";
            f_P[45] = 20;
            f_B[45] = 47417;

            f_N[46] = "日本-旭川";
            f_P[46] = 12;
            f_B[46] = 47407;

            f_N[47] = "日本-釧路";
            f_P[47] = 19;
            f_B[47] = 47418;
        }

        //確認用
        private string Set_WorkDir()
        {
            return System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        }

        /// <summary>
        /// 情報取得（OK）ボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_OK_Click(object sender, EventArgs e)
        {
            int nPrec, nBlock;
            int na;
            // nCtry indexes cty_list (through GetIdo_Keido) and also the fixed tables below.
            int nCtry = comboBox_Ctry.SelectedIndex;
            GetIdo_Keido(nCtry);
            int nYr = comboBox_Yr.SelectedIndex;
            int iday;
            // If the text is not a number, TryParse leaves iday at 0 and day=0 is still sent.
            int.TryParse(this.textBox_SampleDate.Text,out iday);
            f_Name = f_N[nCtry];
            nPrec = f_P[nCtry];
            nBlock = f_B[nCtry];

            int curYear = DateTime.Now.Year;

            // Every period ends with the year before the current one. If the current year is Y,
            // index 1 gives f_Range 3 and f_Start_y Y−3, so the years fetched are Y−3, Y−2 and
            // Y−1.
            switch (nYr)
            {

                case 0:        //一年データ
                    f_Range = 1;
                    f_Start_y = curYear - 1;
                    break;

                case 1:        //３年データ
                    f_Range = 3;
                    f_Start_y = curYear - 3;

                    break;

                case 2:        //5年データ
                    f_Range = 5;
                    f_Start_y = curYear - 5;
                   break;

                case 3:        //10年データ
                    f_Range = 10;
                    f_Start_y = curYear - 10;
                    break;
            }

            // The bar follows months within the current year. It runs from 1 to 12 and starts over
            // for each year because Value is set to the month number.
            this.progressBar1.Minimum = 1;
            progressBar1.Maximum = 12;
            progressBar1.Value = 1;
            label_sPeed.Text = "1";
            label_sPeed.Update();

            // Zeroes every slot of both arrays, including slots beyond the new period, before any
            // month is stored.
            Initialized();

            int m = 0;
            int n = 0;
//          取得データの年数 
            for (m = 0; m < f_Range; m++)
            {
                na = f_Start_y + m;
//              月
                for (n = 1; n <= 12; n++)
                {
                    string szurl = "http://www.data.jma.go.jp/obd/stats/etrn/view/hourly_s1.php?";
                    // Each request carries the city's two table values, the year, the month and
                    // the chosen day, so one day is sampled per month.
                    szurl += string.Format("prec_no={0:0}&block_no={1:0}&year={2:0}&month={3:0}&day={4:0}&view=", nPrec, nBlock, na, n, iday);
                    // On a failed download the form's DialogResult is set back to None. This
                    // cancels the close that the button's OK result would otherwise cause, so the
                    // dialog stays open for another try.
                    if (!GetUrl(szurl))
                    {
                        this.DialogResult = DialogResult.None;
                        return;
                    }


                    //保存先ディレクトリ
                    string filename = f_szSaveDir;
                    filename += "\\YtdFile.ytz";

                    //ファイルの読み込み
                    GetFileData(filename, n, m);      //filenmame、月、取得期間
                    this.progressBar1.Value = n;
                    label_sPeed.Text = n.ToString();
                    label_sPeed.Update();

                }
            }

            MessageBox.Show("アメダスのデータ取得が、完了しました。");
            
            // After both loops m equals f_Range, so the average covers exactly the years just
            // fetched.
            if (!GetAverageData(m))
            {
              System.Windows.Forms.MessageBox.Show("アメダスデータに一部欠または不適当なため、ファイルが作成できません！ 　取得日を変えて、再度ファイルの作成をしてみてください！");
            }

        }
        /// <summary>
        /// Column 0 of the line is the display name. Columns 1–4 are parsed as latitude degrees,
        /// latitude minutes, longitude degrees and longitude minutes. A non-integer field makes
        /// int.Parse throw FormatException, and a line with fewer than five fields throws
        /// IndexOutOfRangeException.
        /// </summary>
        private void GetIdo_Keido(int nCtry)
        {
            string[] words;

            words = cty_list.ElementAt(nCtry).Split(',');

            f_idod = int.Parse(words[1]);
            f_idof = int.Parse(words[2]);
            f_keidod = int.Parse(words[3]);
            f_keidof = int.Parse(words[4]);

        }


        // アメダスのファイルを取得
        private bool GetUrl(string url)
        {
            //保存先ディレクトリ
            string szFileName = f_szSaveDir;
            // Every download overwrites this same file, so each month's page has to be read by
            // GetFileData before the next request.
            szFileName += "\\YtdFile.ytz";


            // If the download fails, the message is shown and false is returned, so the caller
            // stops before it reads the previous month's file.
            System.Net.WebClient wc = new System.Net.WebClient();
            try
            {
                wc.DownloadFile(url, szFileName);
                return true;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
                return false;
            }
            finally
            {
                wc.Dispose();
            }
        }

        //取得データの整理
        private bool GetFileData(string fname, int mn, int nYr)   //filenmame、月、取得期間
        {
            // Scrapes one saved page for month mn (1–12) into year slot nYr + 1. For each hour
            // 1–24 it finds that hour's row label and then steps through the next seven cells with
            // class data_0_0, reading the fourth as temperature and the seventh as humidity. It
            // returns false only when the file can't be read.
            string html;

            try
            {
             html = File.ReadAllText(fname, Encoding.Default);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
                return false;
            }


            //ファイルの検索
            
            int m, nkey;
            string szData, szKey; 
            
            for (m = 1; m <= 24; m++)
            {
               // The closing '<' anchors the hour number, so the search for hour 1 cannot match
               // the labels of hours 10–19.
               szKey = string.Format("white-space:nowrap\">{0:0}<", m);
               nkey = html.IndexOf(szKey);
               szData = html.Substring(nkey + 20, 1);

               for (int n = 1; n <= 7; n++)
               {
                   
                   // Each search starts beyond the previous match, so the seven cells are visited
                   // in row order.
                   nkey = html.IndexOf("class=\"data_0_0\"", nkey + 22);

                    switch (n)
                    {
                        case 4:  //気温
                           int nw = 5;
                           // Adding 17 skips class="data_0_0"> and lands on the cell text. Five
                           // characters are taken and shortened while a '<' remains: "-1.5<"
                           // becomes "-1.5", and "5.2</" becomes "5.2<" and then "5.2". Text that
                           // TryParse rejects is stored as 0.
                           szData = html.Substring(nkey + 17, nw);
 
                           if (szData.IndexOf('<')>-1)
                           {
                               szData = html.Substring(nkey + 17, nw - 1);
                           }
                           if (szData.IndexOf('<') > -1)
                           {
                               szData = html.Substring(nkey + 17, nw - 2);
                           }
                           
                           double adata;
                           double.TryParse(szData, out adata);
                           f_Tdata[m - 1, mn - 1, nYr + 1] = adata;
 
                           break;

                       case 7:   //湿度
                           nw = 3;
                           // Three characters are enough for values up to 100, and "85<" is
                           // shortened to "85".
                           szData = html.Substring(nkey + 17, nw);
                           if (szData.IndexOf('<') > -1)
                           {
                                szData = html.Substring(nkey + 17, nw - 1);
                           }
 
                           int ntmp;
                           int.TryParse(szData, out ntmp);
                           f_Hdata[m - 1, mn - 1, nYr + 1] = ntmp;

                           break;
                    }

               }
            }           
           return true;
        }
   
        /// <summary>
        /// For each hour and month, sums slots 1 through nYr and writes the mean into slot 0, then
        /// resets the sums for the next cell. The cast applies to shtot before the division, so
        /// humidity uses integer division: a total of 188 over 3 years gives 62, not 62.67.
        /// </summary>
        private bool GetAverageData(int nYr)
        {
            double stot = 0;
            double shtot = 0;

            for (int i = 0; i < 24; i++)
               for (int j = 0; j < 12; j++)
               {
                  for (int k = 1; k <= nYr; k++)
                  {
                     stot += f_Tdata[i,j,k];
                     shtot += f_Hdata[i, j, k];
                  }

                  f_Tdata[i, j, 0] = stot / nYr;
                  f_Hdata[i, j, 0] = (int)shtot / nYr;
                  stot = 0;
                  shtot = 0;
              }

          return true;
        }

        private void Initialized()
        {
            for (int i = 0; i < 24; i++)
                for (int j = 0; j < 12; j++)
                    for(int k = 0; k < 11;k++)
                    {
                        f_Tdata[i, j, k] = 0.0;
                        f_Hdata[i, j, k] = 0;
                    }
        }

        private void button_Cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
 

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// comboBox_Yr's four items must stay in the order the OK handler's switch expects, where
        /// indexes 0–3 mean 1, 3, 5 and 10 years. button_OK's DialogResult of OK is what closes the
        /// dialog after a click the handler doesn't cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.comboBox_Ctry = new System.Windows.Forms.ComboBox();
            this.comboBox_Yr = new System.Windows.Forms.ComboBox();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.textBox_SampleDate = new System.Windows.Forms.TextBox();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.label_sPeed = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(32, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(319, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "ドロップダウンリストより【国名】・【都市】・【年度】を選択してください。";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(41, 51);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "都市名";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(41, 77);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(29, 12);
            this.label3.TabIndex = 2;
            this.label3.Text = "年度";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(41, 100);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(75, 12);
            this.label4.TabIndex = 3;
            this.label4.Text = "毎月の取得日";
            // 
            // comboBox_Ctry
            // 
            this.comboBox_Ctry.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Ctry.FormattingEnabled = true;
            this.comboBox_Ctry.Location = new System.Drawing.Point(125, 48);
            this.comboBox_Ctry.Name = "comboBox_Ctry";
            this.comboBox_Ctry.Size = new System.Drawing.Size(121, 20);
            this.comboBox_Ctry.TabIndex = 4;
            // 
            // comboBox_Yr
            // 
            this.comboBox_Yr.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Yr.FormattingEnabled = true;
            this.comboBox_Yr.Items.AddRange(new object[] {
            "単年度",
            "3 年間平均",
            "5 年間平均",
            "10 年間平均"});
            this.comboBox_Yr.Location = new System.Drawing.Point(125, 72);
            this.comboBox_Yr.Name = "comboBox_Yr";
            this.comboBox_Yr.Size = new System.Drawing.Size(100, 20);
            this.comboBox_Yr.TabIndex = 5;
            // 
            // button_OK
            // 
            this.button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button_OK.Location = new System.Drawing.Point(297, 114);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(75, 23);
            this.button_OK.TabIndex = 7;
            this.button_OK.Text = "OK";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.Location = new System.Drawing.Point(297, 143);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(75, 23);
            this.button_Cancel.TabIndex = 8;
            this.button_Cancel.Text = "Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // textBox_SampleDate
            // 
            this.textBox_SampleDate.Location = new System.Drawing.Point(125, 97);
            this.textBox_SampleDate.Name = "textBox_SampleDate";
            this.textBox_SampleDate.Size = new System.Drawing.Size(40, 19);
            this.textBox_SampleDate.TabIndex = 9;
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(111, 139);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(135, 12);
            this.progressBar1.TabIndex = 10;
            // 
            // label_sPeed
            // 
            this.label_sPeed.AutoSize = true;
            this.label_sPeed.Location = new System.Drawing.Point(76, 139);
            this.label_sPeed.Name = "label_sPeed";
            this.label_sPeed.Size = new System.Drawing.Size(29, 12);
            this.label_sPeed.TabIndex = 11;
            this.label_sPeed.Text = "開始";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(41, 139);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(29, 12);
            this.label5.TabIndex = 12;
            this.label5.Text = "取得";
            // 
            // SelectBlkDLG
            // 
            this.AcceptButton = this.button_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(375, 173);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label_sPeed);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.textBox_SampleDate);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.comboBox_Yr);
            this.Controls.Add(this.comboBox_Ctry);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectBlkDLG";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "情報取得";
            this.Load += new System.EventHandler(this.SelectBlkDLG_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }


    }
}
