// Replaces the missing framework class Ixlelin.Framework.UI.WebBrowser.
using System.Linq;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;

namespace Ixlelin.Framework.UI
{
    /// <summary>The browse list of a code field: the values of ACTIVE_FIELD from its UGET_CODE query, as a datalist.</summary>
    public class WebBrowser
    {
        public string UGET_CODE { get; set; } = "";
        public string Data_Viewer { get; set; } = "";
        public string ACTIVE_FIELD { get; set; } = "";
        internal StreamContext Trans { get; set; }

        public void Render(HtmlTextWriter writer)
        {
            ZZSQLStatement statement = new ZZSQLStatement { Trans = Trans };
            statement.Process(UGET_CODE);
            statement.oZZQLite.Make();
            int column = statement.oZZQLite.AttributeMappings.FindIndex(a => (a.TableName + "." + a.ColumnName).TrimStart('.') == ACTIVE_FIELD.ToUpperInvariant());
            QueryRows rows = new QueryRows(Trans) { CommandText = statement.oZZQLite.SQLStatement };
            rows.Open();
            writer.Write("<datalist id=\"lst_" + HttpUtility.HtmlAttributeEncode(UGET_CODE) + "\">");
            for (; !rows.EOF && column >= 0; rows.MoveNext())
                writer.Write("<option value=\"" + HttpUtility.HtmlAttributeEncode(rows[column].ToString()) + "\"></option>");
            writer.Write("</datalist>");
            rows.Close();
        }
    }
}
