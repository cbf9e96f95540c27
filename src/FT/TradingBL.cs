using System.Configuration;

namespace FT.TradingBL
{
    public class User
    {
        public string UserId, GroupId;

        // Only the user and group ids are read back; the other arguments are not used here.
        public User(string strUserId, string strGroupId, string strUserCode, string strGroupCode, string strSessionId, string strUnused, bool blnUnused)
        {
            UserId = strUserId;
            GroupId = strGroupId;
        }
    }

    public static class ConfigManager
    {
        public static readonly string CONST_SECONDLEVEL_AUTH_STATUS = ConfigurationManager.AppSettings["CONST_SECONDLEVEL_AUTH_STATUS"];
    }
}
