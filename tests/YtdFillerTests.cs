/*
 * End-to-end tests of the YTDFiller window, driven through its menus. JmaObservations is built
 * once for the test class: it copies the shipped station list into place, writes three years of
 * hourly observations for block 47662 and starts the JMA stub on a free loopback port as
 * WebRequest's default proxy. Each test gets a new main form and first deletes 日本-東京.ytd.
 * LoadAmedas and SaveYtd answer the load and save dialogs through Ui.Drive, and the assertions
 * recompute the expected averages from the same formulas that produced the data.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using YTDFiller;

namespace Tests
{
    /// <summary>
    /// Puts the station list in place and serves, through the JMA stand-in, one observations file
    /// for 日本-東京 (block 47662) and the three years that the dialog asks for by default.
    /// </summary>
    public class JmaObservations
    {
        /// <summary>
        /// The data cover FirstYear to FirstYear + 2, so with a current year Y they run from Y-3 to
        /// Y-1.
        /// </summary>
        public static readonly int FirstYear = DateTime.Now.Year - 3;
        public static readonly string ShippedList = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CountryData.cty");
        public readonly string Home = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        public readonly string StationList = new Items().GetCountryDataPath().Replace('\\', '/');
        public readonly string AutoAcj = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "/Brivovia Lab/AutoACJ";

        public static double Temperature(int year, int month, int hour)
        {
            // Here year is an index from 0 to 2: y=1, month 3, hour 10 gives 3 - 6 + 1.0 + 1.3 =
            // -0.7.
            return Math.Round(month - 6 + hour * 0.1 + year * 1.3, 1);
        }

        public static int Humidity(int year, int month, int hour)
        {
            // The year index must be 0 to 2, and y=1, month 3, hour 10 gives 70 + (13 % 10) = 73.
            return new[] { 65, 70, 73 }[year] + (month + hour) % 10;
        }

        public JmaObservations()
        {
            Directory.CreateDirectory(Home);
            Directory.CreateDirectory(Path.GetDirectoryName(StationList));
            Directory.CreateDirectory(AutoAcj);
            File.Copy(ShippedList, StationList, true);

            string file = Path.Combine(Home, "observations.csv");
            // Only day 15 of each month is written, so a request for any other day gets the stub's
            // 404.
            var lines = from y in Enumerable.Range(0, 3)
                        from m in Enumerable.Range(1, 12)
                        select string.Join(",", new[] { "47662", (FirstYear + y).ToString(), m.ToString(), "15" }
                            .Concat(Enumerable.Range(1, 24).Select(h => Temperature(y, m, h).ToString("0.0", CultureInfo.InvariantCulture)))
                            .Concat(Enumerable.Range(1, 24).Select(h => Humidity(y, m, h).ToString())));
            File.WriteAllLines(file, lines);

            // Port 0 lets the OS pick a free port, which is read and then released so the stub can
            // bind it.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            // A background thread keeps the stub's endless accept loop from holding the test
            // process open.
            new Thread(() => JmaStub.Program.Main(new[] { port.ToString(), file })) { IsBackground = true }.Start();
            // Requests that use the default proxy now reach the stub, whose request line carries
            // the full JMA URL.
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", port);
        }
    }

    public class YtdFillerTests : IClassFixture<JmaObservations>, IDisposable
    {
        readonly JmaObservations obs;
        readonly string ytd;
        readonly YtdFiler_CS main = new YtdFiler_CS();

        public YtdFillerTests(JmaObservations obs)
        {
            this.obs = obs;
            ytd = Path.Combine(obs.Home, "日本-東京.ytd");
            // Deleting the file first makes the File.Exists checks start from false.
            File.Delete(ytd);
        }

        public void Dispose()
        {
            main.Dispose();
        }

        static double AverageT(int m, int h)
        {
            // Months and hours are 0-based here but 1-based in the generators.
            return Enumerable.Range(0, 3).Average(y => JmaObservations.Temperature(y, m + 1, h + 1));
        }

        static int AverageH(int m, int h)
        {
            // Integer division truncates: January at hour 1 gives (67 + 72 + 75) / 3 = 214 / 3 =
            // 71.
            return Enumerable.Range(0, 3).Sum(y => JmaObservations.Humidity(y, m + 1, h + 1)) / 3;
        }

        void LoadAmedas(string typedPeriod = null)
        {
            main.Show();
            // The dialog is recorded by its title 情報取得, followed by the completion message box.
            var shown = Ui.Drive(() => Ui.Click(main, "アメダスデータ読み込みToolStripMenuItem"), f =>
            {
                // Typing goes through the combo's own text box (Mono's textbox_ctrl); a drop-down list has none.
                var box = typedPeriod == null ? null : Ui.Field<TextBox>(Ui.Field<ComboBox>(f, "comboBox_Yr"), "textbox_ctrl");
                if (box != null)
                {
                    // Only the first character is raised as a key press, and the full text is then
                    // set directly.
                    typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { new KeyPressEventArgs(typedPeriod[0]) });
                    box.Text = typedPeriod;
                }
                Ui.Field<Button>(f, "button_OK").PerformClick();
            });
            Assert.Equal(new[] { "情報取得", "アメダスのデータ取得が、完了しました。" }, shown);
        }

        void SaveYtd(string button = "Save", string fileName = null)
        {
            Ui.Drive(() => Ui.Click(main, "autoAC自動データToolStripMenuItem"), f =>
            {
                // Controls are found by type and text rather than by field name: the combo whose
                // text ends in .ytd takes the name, and the button with the given label is
                // clicked.
                if (fileName != null) f.Controls.OfType<ComboBox>().First(c => c.Text.EndsWith(".ytd")).Text = fileName;
                f.Controls.OfType<Button>().First(b => b.Text == button).PerformClick();
            });
        }

        [Fact]
        public void StartShowsTheMainWindowAndItsMenusAndEndCloses()
        {
            string title = null, menus = null;

            // Main is run by reflection, and the handler reads the main window's title and menus,
            // then clicks the JMA page item and End.
            var shown = Ui.Drive(() => typeof(YtdFiler_CS).Assembly.EntryPoint.Invoke(null, null), f =>
            {
                title = f.Text;
                menus = string.Join(",", Ui.Field<MenuStrip>(f, "menuStrip1").Items.Cast<ToolStripItem>().Select(i => i.Text));
                Ui.Click(f, "気象庁ホームページToolStripMenuItem");
                Ui.Click(f, "終了ToolStripMenuItem");
            });

            Assert.Equal(new[] { "年間外気温度(.ytd)データ作成" }, shown);
            Assert.Equal("年間外気温度(.ytd)データ作成", title);
            Assert.Equal("データ作成,ファイル作成", menus);
        }

        [Fact]
        public void AmedasLoadAveragesTheYearsOfEachHourAndMonth()
        {
            main.Show();
            DialogResult failed = DialogResult.OK;
            // Day 16 has no data, so the 404 shows as a message, OK leaves DialogResult.None, and
            // Cancel closes without setting f_Name.
            var shown = Ui.Drive(() => Ui.Click(main, "アメダスデータ読み込みToolStripMenuItem"), f =>
            {
                Ui.Field<TextBox>(f, "textBox_SampleDate").Text = "16";
                Ui.Field<Button>(f, "button_OK").PerformClick();
                failed = f.DialogResult;
                Ui.Field<Button>(f, "button_Cancel").PerformClick();
            });
            Assert.Equal(new[] { "情報取得", "The remote server returned an error: (404) Not Found." }, shown);
            Assert.Equal(DialogResult.None, failed);
            Assert.Null(Ui.Field<string>(main, "f_Name"));

            // Although 2 is typed into the period combo, f_Range is still expected to be 3 below.
            LoadAmedas("2 年間平均");

            var t = Ui.Field<double[,,]>(main, "f_Tdata");
            var h = Ui.Field<int[,,]>(main, "f_Hdata");
            for (int m = 0; m < 12; m++)
                for (int hr = 0; hr < 24; hr++)
                {
                    Assert.Equal(AverageT(m, hr), t[hr, m, 0], 9);
                    Assert.Equal(AverageH(m, hr), h[hr, m, 0]);
                }
            Assert.Equal("日本-東京", Ui.Field<string>(main, "f_Name"));
            Assert.Equal(JmaObservations.FirstYear, Ui.Field<int>(main, "f_Start_y"));
            Assert.Equal(3, Ui.Field<int>(main, "f_Range"));
            // These fields are expected to hold the four numbers after the station name in its
            // list line.
            Assert.Equal(new[] { 35, 41, 139, 45 }, new[] { "f_idod", "f_idof", "f_keidod", "f_keidof" }.Select(n => Ui.Field<int>(main, n)));
        }

        [Fact]
        public void RecordSheetShowsTheAveragesOfEachHourAndMonth()
        {
            LoadAmedas();
            object[][] t = null, h = null;
            string period = null;
            // Cells are read row by row, so they index as [hour][month] like the table.
            Func<DataGridView, object[][]> cells = g => g.Rows.Cast<DataGridViewRow>().Select(r => r.Cells.Cast<DataGridViewCell>().Select(c => c.Value).ToArray()).ToArray();

            Ui.Drive(() => Ui.Click(main, "自動ファイ作成ToolStripMenuItem"), f =>
            {
                t = cells(Ui.Field<DataGridView>(f, "dataGridView_T"));
                h = cells(Ui.Field<DataGridView>(f, "dataGridView_H"));
                period = Ui.Field<Label>(f, "label_Name").Text + " " + Ui.Field<Label>(f, "label_Period").Text;
                f.Close();
            });

            Assert.Equal(string.Format("都市名：日本-東京 期間：{0}～{1}", JmaObservations.FirstYear, JmaObservations.FirstYear + 2), period);
            for (int m = 0; m < 12; m++)
                for (int hr = 0; hr < 24; hr++)
                {
                    Assert.Equal(AverageT(m, hr).ToString("0.0"), t[hr][m]);
                    Assert.Equal(AverageH(m, hr).ToString(), h[hr][m]);
                }
        }

        [Fact]
        public void AutoAcFileHoldsTheHeaderAndBothBlocksInShiftJis()
        {
            LoadAmedas();

            // Cancel must write nothing, and Save then writes the default file name.
            SaveYtd("Cancel");
            Assert.False(File.Exists(ytd));
            SaveYtd();

            DateTime now = DateTime.Now;
            // The header holds the period, the padded name, a fixed label, the four station
            // numbers left-aligned to width 3 and today's year, month and day. It ends in a bare
            // \n, unlike the CRLF data lines.
            var text = new StringBuilder(string.Format("[{0}～{1}]日本-東京   :自動生成ファイル   ,35 ,41 ,139,45 ,{2},{3,-2},{4,-2}, \n",
                JmaObservations.FirstYear, JmaObservations.FirstYear + 2, now.Year, now.Month, now.Day));
            // There are two blocks, temperatures then humidities: each month is 24 cells of width
            // 5 plus a comma, broken after the 12th, so every month spans two CRLF lines.
            foreach (Func<int, int, string> cell in new Func<int, int, string>[] { (m, h) => string.Format("{0,-5:0.0},", AverageT(m, h)), (m, h) => string.Format("{0,-5},", AverageH(m, h)) })
                for (int m = 0; m < 12; m++)
                {
                    for (int h = 0; h < 24; h++)
                        text.Append(cell(m, h)).Append(h == 11 ? "\r\n" : "");
                    text.Append("\r\n");
                }
            Assert.Equal(Encoding.GetEncoding("Shift_JIS").GetBytes(text.ToString()), File.ReadAllBytes(ytd));
        }

        [Fact]
        public void AutoAcjRegistrationMovesTheFileAndCloses()
        {
            LoadAmedas();
            SaveYtd(fileName: "東京.ytd");
            Assert.True(File.Exists(obs.Home + "/東京.ytd"));

            // Registration is expected to ask, confirm, move the saved file into the AutoACJ
            // folder under the station name and close the main window.
            var shown = Ui.Drive(() => Ui.Click(main, "autoACJに自動登録ToolStripMenuItem"));

            Assert.Equal(new[] { "AutoACJの自動外気温湿度データを登録します。", "AutoACJの自動外気温湿データを登録完了しました。" }, shown);
            Assert.False(File.Exists(obs.Home + "/東京.ytd"));
            Assert.True(File.Exists(obs.AutoAcj + "/日本-東京.ytd"));
            Assert.True(main.IsDisposed);
        }

        [Fact]
        public void FilesCannotBeMadeBeforeTheirData()
        {
            main.Show();

            // Without loaded data, each menu only shows a message and writes no file.
            Assert.Equal(new[] { "アメダスデータが読み込まれていません。" }, Ui.Drive(() => Ui.Click(main, "autoAC自動データToolStripMenuItem")));
            Assert.Equal(new[] { "年間外気データが作成されていません。" }, Ui.Drive(() => Ui.Click(main, "autoACJに自動登録ToolStripMenuItem")));
            Assert.False(File.Exists(ytd));
        }

        [Fact]
        public void AboutBoxShowsTheVersionAndOkClosesIt()
        {
            main.Show();
            string name = null, version = null;
            Form about = null;

            Ui.Drive(() => Ui.Click(main, "バージョン情報ToolStripMenuItem"), f =>
            {
                about = f;
                name = Ui.Field<Label>(f, "labelProductName").Text;
                version = Ui.Field<Label>(f, "labelVersion").Text;
                Ui.Field<Button>(f, "okButton").PerformClick();
            });

            Assert.Equal("YTDFiller", name);
            Assert.Equal("バージョン 1.0.0", version);
            Assert.Equal(DialogResult.OK, about.DialogResult);
        }

        [Fact]
        public void StationListIsListedWrittenAndReadBack()
        {
            main.Show();
            object[] listed = null;
            Ui.Drive(() => Ui.Click(main, "アメダスデータ読み込みToolStripMenuItem"), f =>
            {
                listed = Ui.Field<ComboBox>(f, "comboBox_Ctry").Items.Cast<object>().ToArray();
                Ui.Field<Button>(f, "button_Cancel").PerformClick();
            });
            // The combo must list the first comma field of each shipped line, in order.
            Assert.Equal(File.ReadAllLines(JmaObservations.ShippedList).Select(l => l.Split(',')[0]), listed);

            var items = new Items();
            items.cty_list.AddRange(new[] { "日本-東京,35,41,139,45", "日本-札幌,43,4,141,20" });
            try
            {
                // A fresh Items must read back the same lines that were just written.
                items.CountryDataFileWrite();
                var read = new Items();
                Assert.True(read.CountryDataFileRead());
                Assert.Equal(items.cty_list, read.cty_list);

                // With the list gone, reading reports the missing file and returns false, and the
                // load menu adds a second error.
                File.Delete(obs.StationList);
                bool found = true;
                Assert.Equal(new[] { "ファイルが見当たりません。" }, Ui.Drive(() => found = new Items().CountryDataFileRead()));
                Assert.False(found);
                Assert.Equal(new[] { "情報取得", "ファイルが見当たりません。", "正しい国情報データファイルが見つかりません！" },
                    Ui.Drive(() => Ui.Click(main, "アメダスデータ読み込みToolStripMenuItem")));
            }
            finally
            {
                // Restoring the shipped list leaves it in place for the later tests that share
                // this fixture.
                File.Copy(JmaObservations.ShippedList, obs.StationList, true);
            }
        }
    }
}
