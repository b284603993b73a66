// Replaces the missing framework class Ixlelin.Framework.ZZCaptions.
using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework
{
    /// <summary>Screen captions, rows (UID_CODE, LABEL_ID, CAPTION) of ZZCAPTION; a missing caption shows its label id.</summary>
    public class ZZCaptions
    {
        private readonly VContexts _Captions = new VContexts();

        public string DbName { get; set; } = "";

        public void LoadCaption()
        {
            foreach (VContexts row in new StreamContext(DbName).Rows("SELECT * FROM ZZCAPTION"))
                _Captions[row.getValue("UID_CODE") + "|" + row.getValue("LABEL_ID")] = row.getValue("CAPTION");
        }

        public string Caption(string uid, string label)
        {
            string caption = _Captions.getValue(uid + "|" + label);
            return caption == "" ? label : caption;
        }
    }
}
