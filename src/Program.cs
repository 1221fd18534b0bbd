/*
 * Starts the app on the gallito.com.uy form with the session saved under the code GallitoComUy.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace Obsalin
{
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new FrmGallitoComUy(LoadSession("GallitoComUy")));
        }

        public static AppSession LoadSession(string code)
        {
            string file = FrmWithCallBack.SessionFile(code);
            // With no saved file a new session with default AppSettings is made; otherwise the
            // saved JSON is restored as the session.
            return File.Exists(file) ? JsonConvert.DeserializeObject<AppSession>(File.ReadAllText(file)) : new AppSession(code, "gallito.com.uy", new AppSettings());
        }
    }
}
