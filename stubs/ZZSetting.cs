// Replaces the missing framework class Ixlelin.Framework.ZZSetting.
using System.Linq;
using Dot.StreamObject;

namespace Ixlelin.Framework
{
    /// <summary>System settings: rows (SETTING_CODE, SETTING_VALUE) of ZZSETTING.</summary>
    public class ZZSetting
    {
        public string ZZLOGON_ID { get; set; } = "";
        public StreamContext Trans { get; set; }

        /// <summary>The stored value, else the default, is true when it is "YES".</summary>
        public bool getBoolean(string name, string defaultValue)
        {
            var row = Trans.Rows("SELECT SETTING_VALUE FROM ZZSETTING WHERE SETTING_CODE = @p0", name).FirstOrDefault();
            return (row == null ? defaultValue : row.getValue("SETTING_VALUE")).Trim().ToUpperInvariant() == "YES";
        }
    }
}
