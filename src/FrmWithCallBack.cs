/*
 * Base form for scraping windows: derived forms implement Scrape and record progress through
 * AddLog into the shared AppSession. SaveSession persists that session as indented JSON named
 * after its code next to the executable, the same file Program.LoadSession reads back.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Sunny.UI;
using WebView2.DevTools.Dom;

namespace Obsalin
{
    public abstract class FrmWithCallBack : UIForm
    {
        public AppSession Session;
        protected WebView2DevToolsContext Driver;

        protected abstract Task Scrape();

        public static string SessionFile(string code)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, code + ".json");
        }

        /// <summary>
        /// Every message is kept in Session.Logs, and isDebug only decides whether it also goes to
        /// standard error.
        /// </summary>
        protected void AddLog(string message, string tag, bool isDebug)
        {
            Session.Logs.Add(new Log { Time = DateTime.Now, Tag = tag, Message = message });
            if (isDebug) App.Debug(message, tag);
        }

        protected void SaveSession(bool isDebug)
        {
            string file = SessionFile(Session.Code);
            File.WriteAllText(file, JsonConvert.SerializeObject(Session, Formatting.Indented));
            if (isDebug) App.Debug(file, "SaveSession");
        }
    }
}
