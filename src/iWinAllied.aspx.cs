/*
 * Turns an incoming single sign-on request into a redirect to the payment gateway's SendData page.
 * The query string is decrypted with AES, falling back to Decrypt16, then split into key/value
 * pairs that GetQueryStringValues reads. If decryption yields nothing, the same keys are read from
 * the plain query string instead. When every identity value is found, a User is stored in session
 * and its token is recorded through WASetSessionID. The menu id picks a report type, and the
 * rebuilt parameters are re-encrypted only when the request itself arrived encrypted.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Microsoft.Practices.EnterpriseLibrary.Data;
using FT.TradingBL;
using FT.GenericBL;
using ASCrypt;


public partial class iWinAllied : FT.BasePageUI
{
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            int intMenuID = 0;
            string strUserID = string.Empty, strGroupId = string.Empty, strOCToken = string.Empty, strUrl = string.Empty;
            string strManagerId = string.Empty, strUserCode = string.Empty, strGroupCode = string.Empty;
            string strProdPool = "iWin";
            FT.TradingBL.User objUser = null;            
            string strQueryString = string.Empty, strDecryptedQueryString = string.Empty;
            string strCashAdvAdj = string.Empty;           
            string[] strParameters = null;
            try
            {
                try
                {
                    // If Decrypt throws, Decrypt16 is tried. If both fail, the text stays empty,
                    // strParameters stays null, and keys are later read from the raw query string.
                    strDecryptedQueryString = AES.Decrypt(Convert.ToString(Request.QueryString));
                }
                catch
                {
                    try
                    {
                        strDecryptedQueryString = AES.Decrypt16(Convert.ToString(Request.QueryString));
                    }
                    catch
                    { 
                        strDecryptedQueryString = string.Empty;
                    }
                }

                if (strDecryptedQueryString != string.Empty)
                {
                    // A pipe anywhere in the text makes it the separator; otherwise pairs are
                    // split on ampersands. For example, "MenuId=1014|UserID=7" splits into two
                    // entries.
                    if (strDecryptedQueryString.IndexOf("|") == -1)
                    {
                        strParameters = strDecryptedQueryString.Split("&".ToCharArray());
                    }
                    else
                    {
                        strParameters = strDecryptedQueryString.Split("|".ToCharArray());
                    }
                }

                strQueryString = GetQueryStringValues(strParameters, "MenuId");
                // A missing or empty MenuId becomes 0 and falls to the default branch. A
                // non-numeric value throws, which the inner catch logs, so no redirect is issued.
                intMenuID = Convert.ToInt32((string.IsNullOrEmpty(strQueryString)) ? "0" : strQueryString);
                strUserID = GetQueryStringValues(strParameters, "UserID"); //UserID
                strGroupId = GetQueryStringValues(strParameters, "GroupId"); //GroupId
                strOCToken = GetQueryStringValues(strParameters, "OCToken"); //Session Id
                strManagerId = GetQueryStringValues(strParameters, "ManagerId"); // ManagerId
                strUserCode = GetQueryStringValues(strParameters, "UserCode"); // UserCode
                strGroupCode = GetQueryStringValues(strParameters, "GroupCode"); // GroupCode
                
                // Only null counts as missing, so empty strings still pass and a User is built and
                // stored whenever every lookup returned non-null.
                if (strParameters != null && strUserID != null && strGroupId != null && strUserCode != null && strGroupCode != null && strOCToken != null)
                {
                    objUser = new FT.TradingBL.User(strUserID, strGroupId, strUserCode, strGroupCode, strOCToken, "", false);
                    FT.SessionManager.AddSession("LanteTorUser", objUser);
                    if (ConfigManager.CONST_SECONDLEVEL_AUTH_STATUS == "ON")
                        FT.Utility.SetAuthenticationStatus(true);

                   
                }
                // The redirect is built even when no User was created, carrying whatever values
                // were found.
                strUrl = "~/PaymentGateway/SendData.aspx?";

                strCashAdvAdj = strCashAdvAdj + "UserID=" + strUserID;               
                strCashAdvAdj = strCashAdvAdj + "&UserCode=" + strUserCode;
                strCashAdvAdj = strCashAdvAdj + "&GroupId=" + strGroupId?.Trim();
                strCashAdvAdj = strCashAdvAdj + "&Product=" + strProdPool;
                // The session id is single use, so it is sent unencrypted.
                strCashAdvAdj = strCashAdvAdj + "&SessionId=" + strOCToken;
                strCashAdvAdj = strCashAdvAdj + "&DealerCode=" + strUserCode;
                strCashAdvAdj = strCashAdvAdj + "&GroupCode=" + strGroupCode;
                strCashAdvAdj = strCashAdvAdj + "&ManagerId=" + strManagerId;
                strCashAdvAdj = strCashAdvAdj + "&SSO=" + "Y";
                
                // Menu ids 4, 1013 and any unlisted id give report type 1. For example, 1050 gives
                // 11 and 1015 gives 2.
                switch(intMenuID)
                {
                    case  4:                        
                        strCashAdvAdj = strCashAdvAdj + "&ReportType=1";
                        break;
                    case 1013:                        
                        strCashAdvAdj = strCashAdvAdj + "&ReportType=1";
                        break;
                    case 1014:
                        strCashAdvAdj = strCashAdvAdj + "&ReportType=6";
                        break; 
                    case 1015:
                        strCashAdvAdj = strCashAdvAdj + "&ReportType=2";
                        break; 
                    case 1050:
                        strCashAdvAdj = strCashAdvAdj + "&ReportType=11";
                        break;
                    case 1051:
                        strCashAdvAdj = strCashAdvAdj + "&ReportType=12";
                        break;
                    default:
                        strCashAdvAdj = strCashAdvAdj + "&ReportType=1";
                        break;
                }
                Session["Product"] = strProdPool;
                             
                // An encrypted request produces an encrypted parameter string, while a plain
                // request is forwarded in clear text.
                if (strDecryptedQueryString.Length > 0)
                {
                    strCashAdvAdj = AES.Encrypt(strCashAdvAdj);
                }

                strUrl = strUrl + strCashAdvAdj;
                if (objUser != null)
                    WASetSessionID(objUser, strOCToken);
                // Passing false lets the response finish without aborting the thread, so no
                // ThreadAbortException reaches the catch below.
                Response.Redirect(strUrl, false);
                
            }
            catch (Exception err)
            {
                ErrorLog.WriteLog("iWinAllied.aspx", "Page_Load", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, err);
            }
        }
        catch (Exception err)
        {
            FT.LogWriter.WriteLog("iWinAllied.aspx", "Page_Load", err.ToString(), "PG");
        }

    }
    #region
    /// <summary>
    /// Records the user id, session token and group id through the stored procedure on the
    /// web-admin connection. Failures are only logged, so the redirect still proceeds.
    /// </summary>
    private void WASetSessionID(FT.TradingBL.User objUser, string strRetSessionId)
    {
        try
        {
            Database objDatabase = DatabaseFactory.CreateDatabase(GenericConfigManager.WEBADMIN_CONN_STRING, true);
            objDatabase.ExecuteNonQuery("stp_WAInsertDietSession", objUser.UserId, strRetSessionId, objUser.GroupId);
        }
        catch (Exception err)
        {
            ErrorLog.WriteLog("iWinAllied.aspx", "WASetSessionID", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, err);
        }
    }
    #endregion

    #region Get queary string
    /// <summary>
    /// Reads one key from the parsed pairs through CommonMethods.FindValue, or from the request's
    /// query string when no pairs were parsed; that query string lookup returns null for an absent
    /// key. An exception is logged and leaves the result empty.
    /// </summary>
    public string GetQueryStringValues(string[] strParameters, string strKeyName)
    {
        string strKeyValue = string.Empty;
        try
        {
            if (strParameters == null)
            {
                strKeyValue = Request.QueryString[strKeyName];
            }
            else
            {
                strKeyValue = CommonMethods.FindValue(strParameters, strKeyName);
            }
        }
        catch (Exception ErrObj)
        {
            FT.LogWriter.WriteLog("iWinAllied.aspx", "GetQueryStringValues", ErrObj.ToString(), "PG");
        }
        return strKeyValue;
    }
    #endregion
}
