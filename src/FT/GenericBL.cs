/*
 * Reads settings from configuration, finds values in key=value parameter lists, and sends
 * exceptions to the shared log writer.
 */
using System;
using System.Configuration;

namespace FT.GenericBL
{
    public static class GenericConfigManager
    {
        public static readonly string EXCEPTION_STACKTRACE_STATUS = ConfigurationManager.AppSettings["EXCEPTION_STACKTRACE_STATUS"];
        /// <summary>
        /// A missing WebAdmin entry throws during type initialization.
        /// </summary>
        public static readonly string WEBADMIN_CONN_STRING = ConfigurationManager.ConnectionStrings["WebAdmin"].ConnectionString;
    }

    public static class CommonMethods
    {
        public static string FindValue(string[] strParams, string strKeyName)
        {
            foreach (string strParam in strParams)
            {
                int intIndex = strParam.IndexOf('=');
                // Skips entries with no '=' or a leading '='; keys match ignoring case, and the
                // first match wins.
                if (intIndex > 0 && string.Equals(strParam.Substring(0, intIndex), strKeyName, StringComparison.OrdinalIgnoreCase))
                {
                    // Splits at the first '=' only, so "Id=a=b" with key "id" gives "a=b".
                    return strParam.Substring(intIndex + 1);
                }
            }
            return null;
        }
    }

    public static class ErrorLog
    {
        public static void WriteLog(string strPageName, string strMethodName, string strStackTraceStatus, Exception objException)
        {
            // Only exactly "ON" logs the full exception with its stack trace; otherwise only the
            // message is logged.
            FT.LogWriter.WriteLog(strPageName, strMethodName, strStackTraceStatus == "ON" ? objException.ToString() : objException.Message, "");
        }
    }
}
