// Replaces the missing framework class Ixlelin.Framework.UI.WebCellsPanel.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// The record grid: the rows of query USQL_CODE with its where clauses, PageSize a page (the page
    /// kept in VIEW_STATUS and posted in the field Name_PAGE), the row whose PK_DATA is Pointer_Value
    /// marked; a row click posts RETRIEVE;PICKUP with the row's PK_DATA in ZZEventOpts. A new lookup
    /// (ZZEventArgs RETRIEVE;LOOKUP) starts at the first page.
    /// </summary>
    public class WebCellsPanel
    {
        private readonly List<string[]> _Where = new List<string[]>();
        private readonly Wxf _Wxf = new Wxf();
        private bool _More;

        public string Name { get; set; } = "";
        public string UID_CODE { get; set; } = "";
        public string USQL_CODE { get; set; } = "";
        public string STATUS_CODE { get; set; } = "";
        public string DbName { get; set; } = "";
        public string ZZMUKI_EDITION { get; set; } = "";
        public string VIEW_STATUS_CODE { get; set; } = "";
        public string VIEW_STAGEU_CODE { get; set; } = "";
        public string ZZEventArgs { get; set; } = "";
        public string Pointer_Value { get; set; } = "";
        public bool IsRender { get; set; }
        public bool WxfLook_Up { get; set; }
        public int PageSize { get; set; }
        public StreamContext Trans { get; set; }
        public VContexts VIEW_STATUS { get; set; } = new VContexts();

        private int Page
        {
            get { return Math.Max(1, VIEW_STATUS.getInteger("PAGE")); }
        }

        public void OnInit(HttpContext context)
        {
            string page = context.Request[Name + "_PAGE"];
            if (!string.IsNullOrEmpty(page))
                VIEW_STATUS["PAGE"] = page;
        }

        public void AddXWhereClause(string kind, string column, string value)
        {
            _Where.Add(new[] { kind, column, value });
        }

        public void Process()
        {
            if (ZZEventArgs == "RETRIEVE;LOOKUP")
                VIEW_STATUS["PAGE"] = "1";
            ZZSQLStatement statement = new ZZSQLStatement { Trans = Trans, UID_CODE = UID_CODE };
            statement.Process(USQL_CODE);
            foreach (string[] where in _Where)
                statement.oZZQLite.AddXWhereClause(where[0], where[1], where[2]);
            statement.oZZQLite.Make();
            QueryRows rows = new QueryRows(Trans) { CommandText = statement.oZZQLite.SQLStatement, Top = Page * PageSize + 1 };
            rows.Open();
            ZZCOLUMN column = new ZZCOLUMN { Trans = Trans };
            _Wxf.XDeclareStart();
            statement.oZZQLite.AttributeMappings.ForEach(_Wxf.XDeclare);
            _Wxf.XDeclareFinal();
            for (int n = 0; !rows.EOF; n++, rows.MoveNext())
            {
                _More = n >= Page * PageSize;
                if (n < (Page - 1) * PageSize || _More)
                    continue;
                _Wxf.AddNew();
                List<string> key = new List<string>();
                for (int i = 0; i < _Wxf.Columns.Count; i++)
                {
                    AttributeMapping mapping = _Wxf.Columns[i];
                    _Wxf[mapping.Name] = rows[i];
                    column.getDefault(mapping.TableName, mapping.ColumnName);
                    if (column.PK_COLUMN_BIT)
                        key.Add(ZZGeneral.Base64Encoder(mapping.ColumnName + "=" + rows[i]));
                }
                _Wxf.PK_DATA = string.Join("|", key);
                _Wxf.Update();
            }
            rows.Close();
        }

        internal void Render(HtmlTextWriter writer)
        {
            if (!IsRender)
                return;
            ZZCaptions captions = new ZZCaptions { DbName = DbName };
            captions.LoadCaption();
            writer.Write("<table class=\"grid\" id=\"" + HttpUtility.HtmlAttributeEncode(Name) + "\"><tr>"
                + string.Concat(_Wxf.Columns.Select(c => "<th>" + HttpUtility.HtmlEncode(captions.Caption(UID_CODE, "lbl_" + c.Name)) + "</th>")) + "</tr>");
            foreach (VContexts row in _Wxf.Rows)
            {
                writer.Write("<tr" + (row.getValue("PK_DATA") == Pointer_Value ? " class=\"current\"" : "") + " onclick=\""
                    + HttpUtility.HtmlAttributeEncode("return ZZPost('RETRIEVE;PICKUP','VIEW'," + HttpUtility.JavaScriptStringEncode(row.getValue("PK_DATA"), true) + ")") + "\">"
                    + string.Concat(_Wxf.Columns.Select(c => "<td>" + HttpUtility.HtmlEncode(row.getValue(c.Name)) + "</td>")) + "</tr>");
            }
            string field = HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(Name + "_PAGE", true));
            writer.Write("</table><input type=\"hidden\" name=\"" + HttpUtility.HtmlAttributeEncode(Name) + "_PAGE\" value=\"" + Page + "\" />"
                + (Page > 1 ? "<button type=\"button\" onclick=\"ZZPage(" + field + "," + (Page - 1) + ")\">&lt;</button>" : "")
                + " " + Page + " " + (_More ? "<button type=\"button\" onclick=\"ZZPage(" + field + "," + (Page + 1) + ")\">&gt;</button>" : ""));
        }
    }
}
