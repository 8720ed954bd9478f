// Stand-in for the JMA hourly observation pages (hourly_s1.php), which can't be reached here.
// It is not JMA's server: it builds each page from an observations file, one line a station-day,
// "block_no,year,month,day," then 24 temperatures and 24 humidities (hours 1 to 24); lines that
// begin with '#' are comments. YTDFiller reaches it as its proxy (http_proxy=http://127.0.0.1:port).
// Usage: mono JmaStub.exe <port> <observations file>
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace JmaStub
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var days = new Dictionary<string, string[]>();
            foreach (string line in File.ReadAllLines(args[1]))
            {
                string[] f = line.Split(',');
                if (line.StartsWith("#") || f.Length < 4) continue;
                days[string.Join(",", f, 0, 4)] = f;
            }

            var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
            listener.Start();
            Console.WriteLine("JMA stand-in listening on 127.0.0.1:" + args[0]);
            while (true)
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    try
                    {
                        Answer(client.GetStream(), days);
                    }
                    catch (IOException ex)
                    {
                        Console.WriteLine(ex.Message);
                    }
                }
            }
        }

        static void Answer(NetworkStream stream, Dictionary<string, string[]> days)
        {
            var reader = new StreamReader(stream, Encoding.ASCII);
            string request = reader.ReadLine() ?? "";
            while (!string.IsNullOrEmpty(reader.ReadLine())) { }

            // "GET http://www.data.jma.go.jp/obd/stats/etrn/view/hourly_s1.php?prec_no=..&block_no=.. HTTP/1.1"
            string[] parts = request.Split(' ');
            string[] obs = null;
            if (parts.Length == 3 && parts[1].Contains("/hourly_s1.php?"))
            {
                var query = new Dictionary<string, string>();
                foreach (string pair in parts[1].Substring(parts[1].IndexOf('?') + 1).Split('&'))
                {
                    string[] kv = pair.Split('=');
                    query[kv[0]] = kv.Length > 1 ? kv[1] : "";
                }
                string key = string.Format("{0},{1},{2},{3}", Value(query, "block_no"), Value(query, "year"),
                    Value(query, "month"), Value(query, "day"));
                days.TryGetValue(key, out obs);
            }
            Console.WriteLine("{0} {1}", request, obs == null ? 404 : 200);

            byte[] body = Encoding.UTF8.GetBytes(obs == null ? "<html><body>Not Found</body></html>" : Page(obs));
            string head = string.Format("HTTP/1.1 {0}\r\nContent-Type: text/html; charset=UTF-8\r\n" +
                "Content-Length: {1}\r\nConnection: close\r\n\r\n", obs == null ? "404 Not Found" : "200 OK", body.Length);
            byte[] headBytes = Encoding.ASCII.GetBytes(head);
            stream.Write(headBytes, 0, headBytes.Length);
            stream.Write(body, 0, body.Length);
        }

        static string Value(Dictionary<string, string> query, string name)
        {
            string v;
            return query.TryGetValue(name, out v) ? v : "";
        }

        // One row an hour: the hour, then 現地気圧, 海面気圧, 降水量, 気温, 露点温度, 蒸気圧, 湿度.
        static string Page(string[] obs)
        {
            var sb = new StringBuilder("<html><head><meta charset=\"UTF-8\"></head><body>\n<table id=\"tablefix1\">\n");
            sb.Append("<tr><th>時</th><th>現地気圧</th><th>海面気圧</th><th>降水量</th><th>気温</th>" +
                "<th>露点温度</th><th>蒸気圧</th><th>湿度</th></tr>\n");
            for (int h = 1; h <= 24; h++)
            {
                // Only 気温 and 湿度 carry values here, and every other column is "--", whereas JMA's
                // pages give observed values in those columns.
                string[] cells = { "", "", "", Field(obs, 3 + h), "", "", Field(obs, 27 + h) };
                sb.AppendFormat("<tr class=\"mtx\"><td style=\"white-space:nowrap\">{0}</td>", h);
                foreach (string c in cells)
                {
                    sb.AppendFormat("<td class=\"data_0_0\">{0}</td>", c == "" ? "--" : c);
                }
                sb.Append("</tr>\n");
            }
            return sb.Append("</table>\n</body></html>\n").ToString();
        }

        static string Field(string[] obs, int i)
        {
            return i < obs.Length ? obs[i].Trim() : "";
        }
    }
}
