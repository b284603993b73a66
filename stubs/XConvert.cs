// Replaces the missing framework class Ixlelin.Framework.Util.XConvert.
using System;
using Dot.StreamObject;

namespace Ixlelin.Framework.Util
{
    public class XConvert
    {
        public string ZZLiveBlock { get; set; } = "";
        public StreamContext Trans { get; set; }

        public string ToString(string text)
        {
            return text ?? "";
        }

        /// <summary>"yyyy-MM-dd HH:mm:ss", and "" for DateTime.MinValue.</summary>
        public string ToDateTimeString(DateTime date)
        {
            return date == DateTime.MinValue ? "" : date.ToString("yyyy-MM-dd HH:mm:ss");
        }
    }
}
