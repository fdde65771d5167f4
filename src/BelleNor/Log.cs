/*
 * Appends lines stamped with the current time and user name to the file log\belleNor.log under the
 * working directory. Before each write, an existing log is moved to a copy named after the
 * previous day, unless that copy already exists. If anything throws, the log folder is created and
 * the exception message is written in place of the text.
 */
using System;
using System.IO;

namespace BelleNor
{
    class Log
    {
        public static void Upis_u_log(string tekst, string userName)
        {
            bool postojiLog = true;

            try
            {

                if (!File.Exists(".\\log\\belleNor.log"))
                {
                    postojiLog = false;
                }

                DateTime dt1 = DateTime.Now;
                dt1 = dt1.AddDays(-1);

                string fajlStariLog = ".\\log\\belleNor--" + dt1.Day.ToString() + "-" + dt1.Month.ToString() + "-" + dt1.Year.ToString() + ".log";

                // The first write after midnight finds no copy for yesterday and moves the whole
                // log there. Later writes that day skip this step because the copy now exists.
                if (postojiLog && !File.Exists(fajlStariLog))
                {
                    File.Copy(".\\log\\belleNor.log", fajlStariLog);
                    File.Delete(".\\log\\belleNor.log");
                }

                using (StreamWriter file = new StreamWriter(".\\log\\belleNor.log", true))
                {
                    DateTime dt = DateTime.Now;

                    string poruka = dt.ToString() + " " + userName + " " + tekst;

                    file.WriteLine(poruka);
                    file.Close();
                }
            }
            catch (Exception ex)
            {
                if (!Directory.Exists(".\\log"))
                {
                    Directory.CreateDirectory(".\\log");
                }

                using (StreamWriter file = new StreamWriter(".\\\\log\\\\belleNor.log", true))
                {
                    DateTime dt = DateTime.Now;

                    string poruka = dt.ToString() + " " + userName + " " + ex.Message;

                    file.WriteLine(poruka);
                    file.Close();
                }
            }
        }
    }
}
