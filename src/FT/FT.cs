/*
 * Provides web-page support: an empty page base class, storing an authentication flag in session
 * state, and appending error lines to a log file. Utility stores the flag through SessionManager
 * in the current request's session.
 */
using System;
using System.IO;
using System.Web;

namespace FT
{
    public class BasePageUI : System.Web.UI.Page
    {
    }

    public static class SessionManager
    {
        public static void AddSession(string strKey, object objValue)
        {
            // Needs an active request with session state, or this throws.
            HttpContext.Current.Session[strKey] = objValue;
        }
    }

    public static class Utility
    {
        public static void SetAuthenticationStatus(bool blnStatus)
        {
            SessionManager.AddSession("AuthenticationStatus", blnStatus);
        }
    }

    public static class LogWriter
    {
        public static void WriteLog(string strPageName, string strMethodName, string strMessage, string strProduct)
        {
            string strFolder = Path.Combine(HttpRuntime.AppDomainAppPath, "App_Data");
            // Has no effect if the folder already exists, so the first write creates it.
            Directory.CreateDirectory(strFolder);
            // Writes a sortable local timestamp, then space-separated fields; an empty product
            // leaves two spaces.
            File.AppendAllText(Path.Combine(strFolder, "Error.log"), DateTime.Now.ToString("s") + " " + strProduct + " " + strPageName + " " + strMethodName + " " + strMessage + Environment.NewLine);
        }
    }
}
