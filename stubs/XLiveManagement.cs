// Replaces the missing framework class Ixlelin.Framework.Service.XLiveManagement: the sign-in stand-in.
using System.Linq;
using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.Service
{
    /// <summary>Signed-in sessions: a live block is a row (LIVE_BLOCK, LOGON_ID, LOGON_LANG) of ZZLIVEBLOCK.</summary>
    public class XLiveManagement
    {
        private static readonly XLiveManagement _Instance = new XLiveManagement();

        public string DbName { get; set; } = "";

        public static XLiveManagement getInstance()
        {
            return _Instance;
        }

        /// <summary>That live block's row; empty values for an unknown one.</summary>
        public VContexts this[string liveBlock]
        {
            get
            {
                return new StreamContext(DbName).Rows("SELECT * FROM ZZLIVEBLOCK WHERE LIVE_BLOCK = @p0", liveBlock ?? "").FirstOrDefault() ?? new VContexts();
            }
        }
    }
}
