using System;
using System.Windows.Forms;

namespace YTDFiller
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // YtdFiler_CS is the main form.
            Application.Run(new YtdFiler_CS());
        }
    }
}
