// Replaces the missing framework class Ixlelin.Framework.Util.Spliter.
using System;
using System.Text;

namespace Ixlelin.Framework.Util
{
    /// <summary>
    /// Reads "name=value" pieces joined by Separator (the PK_DATA format); with DecodeBase64 each
    /// piece is Base64-decoded before it is split at its first Separatorb.
    /// </summary>
    public class Spliter
    {
        private readonly string _Text;
        private readonly VContexts _Values = new VContexts();

        public char Separator { get; set; } = '|';
        public char Separatorb { get; set; } = '=';
        public bool DecodeBase64 { get; set; }

        public Spliter(string text)
        {
            _Text = text ?? "";
        }

        public string this[string name]
        {
            get { return _Values.getValue(name); }
        }

        public void Split()
        {
            _Values.Clear();
            foreach (string piece in _Text.Split(new[] { Separator }, StringSplitOptions.RemoveEmptyEntries))
            {
                string text = DecodeBase64 ? Encoding.UTF8.GetString(Convert.FromBase64String(piece)) : piece;
                int at = text.IndexOf(Separatorb);
                if (at >= 0)
                    _Values[text.Substring(0, at)] = text.Substring(at + 1);
            }
        }
    }
}
