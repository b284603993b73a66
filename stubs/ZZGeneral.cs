// Replaces the missing framework class Ixlelin.Framework.Util.ZZGeneral.
using System;
using System.Configuration;
using System.Text;
using System.Web;

namespace Ixlelin.Framework.Util
{
    public static class ZZGeneral
    {
        public static string Base64Encoder(string text)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text ?? ""));
        }

        /// <summary>The appSettings value DbName: the name of the connection string to use.</summary>
        public static string DbName()
        {
            return ConfigurationManager.AppSettings["DbName"] ?? "";
        }

        /// <summary>The current request's value of a field or query string name; "" without one.</summary>
        public static string XRequest(string name)
        {
            return HttpContext.Current?.Request[name] ?? "";
        }
    }
}
