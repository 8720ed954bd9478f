/*
 * Keeps one location record behind read-only getters, converts degree and minute pairs to radians,
 * and loads or saves the country data file as raw text lines in cty_list. The scalar fields start
 * empty or zero, and the file methods touch only the line list. Callers split each stored line
 * themselves.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace YTDFiller
{
    public class Items
    {
        private string f_country;
        private int f_keidof;
        private int f_keidod;
        private int f_idof;
        private int f_idod;
        private int f_alt;
        private double f_timediff;
        private double f_oadb;
        private double f_oawb;
        private double f_oarh;
        private int f_zone;

        /// <summary>
        /// Raw lines of the country data file in file order. The read method appends without
        /// clearing, so each instance should be filled only once.
        /// </summary>
        public List<string> cty_list = new List<string>();

        public const double M_PI = Math.PI;
        /// <summary>
        /// Degrees-to-radians factor that the angle helpers apply after combining degrees and
        /// minutes.
        /// </summary>
        public const double RAD = (M_PI / 180.0);

        public Items()
        {

            f_country = "";
            f_keidof = 0;
            f_keidod = 0;
            f_idof = 0;
            f_idod = 0;
            f_alt = 0;
            f_timediff = 0.0;
            f_oadb = 0.0;
            f_oawb = 0.0;
            f_oarh = 0.0;
            f_zone = 0;
            cty_list.Clear();

        }

        public string GetCountryName()
        {
            return f_country;
        }
        public int GetKeidof()
        {
            return f_keidof;
        }
        public int GetKeidod()
        {
            return f_keidod;
        }
        public int GetIdof()
        {
            return f_idof;
        }
        public int GetIdod()
        {
            return f_idod;
        }
        public int GetAlt()
        {
            return f_alt;
        }
        public double GetTimeDiff()
        {
            return f_timediff;
        }
        public double GetOaDb()
        {
            return f_oadb;
        }
        public double GetOaWb()
        {
            return f_oawb;
        }
        public double GetOaRh()
        {
            return f_oarh;
        }
        public int GetZone()
        {
            return f_zone;
        }

        /// <summary>
        /// Adds the minutes as a fraction of a degree. For example, 35 degrees 30 minutes gives 35
        /// + 30/60 = 35.5.
        /// </summary>
        double Deg_cal(int dd, int ff)    //度分から度への変換
        {
            return dd + ff / 60.0;
        }

        /// <summary>
        /// Converts a degree and minute pair to radians. For example, 35°30' gives 35.5 × π/180 ≈
        /// 0.6196.
        /// </summary>
        double Ido_cal(int idod, int idof)    //緯度
        {
            return Deg_cal(idod, idof) * RAD;
        }

        double Keido_cal(int keidod, int keidof)  //経度
        {
            return Deg_cal(keidod, keidof) * RAD;
        }

        public string GetCountryDataPath()
        {
            // Fixed path under the user's roaming application-data folder. Both the read method
            // and the write method build it here, so they address the same file.
            return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\BrivoVia Lab\\SunJ\\CountryData.cty";
        }

        /// <summary>
        /// Returns true once the file has been opened and read to its end, even if the inner
        /// FormatException handler ran. A missing file shows a message and returns false.
        /// </summary>
        public bool CountryDataFileRead()
        {
            bool ok = false;
            try
            {
                StreamReader reader = new StreamReader(GetCountryDataPath(), Encoding.Default);
                try
                {

                    string str;
                    while ((str = reader.ReadLine()) != null)
                    {
                        cty_list.Add(str);

                    }
                }
                catch (FormatException)
                {
                    MessageBox.Show("国別データが破損している様です。");
                }

                reader.Close();
                ok = true;
            }
            catch (FileNotFoundException)
            {
                MessageBox.Show("ファイルが見当たりません。");
            }

            return ok;
        }

        public void CountryDataFileWrite()
        {
            // Overwrites the file, since append is false. It uses the same default encoding as the
            // reader and writes one entry per line, so a later read restores the list in the same
            // order.
            StreamWriter sw1 = new StreamWriter(GetCountryDataPath(), false, Encoding.Default);
            Int32 i;

            for (i = 0; i < cty_list.Count(); i++)
            {
                sw1.WriteLine(cty_list.ElementAt(i));
            }


            sw1.Close();

        }



    }
}
