/*
 * Each test drives the page through DbTest.Page or DbTest.Post and reads the rendered HTML back
 * with the Grid and Field helpers. The asserts rest on the three demo documents PS000001, PS000002
 * and PT000001, plus rows that a test adds first. Every request after the first goes through Post,
 * which adds live block DEMO and IsPostBack=YES. The panel test feeds the values that one response
 * wrote back into the next request.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Ixlelin.Framework.Util;
using Xunit;

namespace Ixlelin.Tests
{
    /// <summary>The record grid, quick search, tab, browse lists, user-defined fields and dependencies of the page.</summary>
    public class GridTests : DbTest
    {
        /// <summary>The document numbers in the grid, the marked one in brackets.</summary>
        private static string Grid(string html)
        {
            // Only rows with an onclick handler count, so header rows are skipped; the first cell
            // is the document number. A row with class "current" is wrapped in brackets, so
            // "PS000001 [PS000002]" means the second row is marked.
            return string.Join(" ", Regex.Matches(html, "<tr( class=\"current\")? onclick=[^>]*><td>([^<]*)</td>").Cast<Match>()
                .Select(m => m.Groups[1].Success ? "[" + m.Groups[2].Value + "]" : m.Groups[2].Value));
        }

        [Fact]
        public void The_grid_shows_fifteen_rows_a_page_and_marks_the_current_one()
        {
            // Adds PR10 to PR29 (20 rows), which sort before the demo's PS and PT numbers, so 23
            // rows in all.
            Exec("INSERT INTO PSCHDTM (PSC_NO, COMP_CODE, ODTP_CODE) SELECT 'PR' || n, 'C01', 'PS' FROM generate_series(10, 29) n");
            string html = Page("ZZLiveBlock=DEMO");
            Assert.Equal("PR10 PR11 PR12 PR13 PR14 PR15 PR16 PR17 PR18 PR19 PR20 PR21 PR22 PR23 PR24", Grid(html));
            Assert.Contains("<th>Document no.</th><th>Company</th>", html);
            // Page 2 holds rows 16 to 23: the last five PR rows and the three demo documents,
            // eight in all. The posted document number decides which row is marked.
            string next = Post("Txt_PSCHDTM_PSC_NO", "PS000002", "Wxf_PAGE", "2");
            Assert.Equal("PR25 PR26 PR27 PR28 PR29 PS000001 [PS000002] PT000001", Grid(next));
            Assert.Equal("2", Field(next, "Wxf_PAGE"));
        }

        [Fact]
        public void A_picked_row_shows_its_document()
        {
            // The base64 options name PT000001, and the asserts expect it to win over the PS000001
            // posted in the form field.
            string html = Post("ZZEventArgs", "RETRIEVE;PICKUP", "ZZEventStatus", "VIEW", "ZZEventOpts", ZZGeneral.Base64Encoder("PSC_NO=PT000001"), "Txt_PSCHDTM_PSC_NO", "PS000001");
            Assert.Equal("PT000001|C02", Field(html, "Txt_PSCHDTM_PSC_NO") + "|" + Field(html, "Txt_PSCHDTM_COMP_CODE"));
            Assert.Equal("PS000001 PS000002 [PT000001]", Grid(html));
        }

        [Fact]
        public void Quick_search_looks_in_any_column_or_in_the_chosen_one()
        {
            // The lowercase "c01" is expected to match both C01 documents and to show them with
            // the first one loaded and marked, even though page 2 was asked for.
            string any = Post("ZZEventArgs", "RETRIEVE;LOOKUP", "ZZEventStatus", "VIEW", "Txt_Quick_Lookup", "c01", "Txt_Quick_Field", "ZZLOOKUP_ANY_COLUMN", "Wxf_PAGE", "2");
            Assert.Equal("PS000001|[PS000001] PS000002", Field(any, "Txt_PSCHDTM_PSC_NO") + "|" + Grid(any));
            Assert.Contains("type=\"hidden\" name=\"Txt_Quick_Field\" value=\"ZZLOOKUP_ANY_COLUMN\"", any);
            // Storing the ZZLOOKUP_ANY_COLUMN setting as NO and planting "REF-200" in PT000001's
            // remarks shows that a search in one chosen column leaves other columns alone.
            Exec("INSERT INTO ZZSETTING VALUES ('ZZLOOKUP_ANY_COLUMN', 'NO'); UPDATE PSCHDTM SET ODTP_RMKS = 'see REF-200' WHERE PSC_NO = 'PT000001'");
            string one = Post("ZZEventArgs", "RETRIEVE;LOOKUP", "ZZEventStatus", "VIEW", "Txt_Quick_Lookup", "REF-2", "Txt_Quick_Field", "PSCHDTM.REFX_NO");
            Assert.Equal("PS000002|[PS000002]", Field(one, "Txt_PSCHDTM_PSC_NO") + "|" + Grid(one));
            Assert.Contains("<option value=\"PSCHDTM.REFX_NO\" selected=\"selected\">Reference</option>", one);
        }

        [Fact]
        public void The_tab_restores_the_search_and_the_document_from_the_panel_fields()
        {
            string lookup = Post("ZZEventArgs", "RETRIEVE;LOOKUP", "ZZEventStatus", "VIEW", "Txt_Quick_Lookup", "yard", "Txt_Quick_Field", "ZZLOOKUP_ANY_COLUMN");
            // The hidden ZZPanel fields carry the search text, the search column and the document
            // number from one response to the next request.
            string[] panels = { "ZZPanel|UID08027A|lookup", "ZZPanel|UID08027A|column", "ZZPanel|UID08027A|XPSC_NO", "ZZPanel|UID08027A|view_status" };
            Assert.Equal("yard|ZZLOOKUP_ANY_COLUMN|PT000001", string.Join("|", panels.Take(3).Select(p => Field(lookup, p))));
            // The form posts PS000001, but the panel fields echoed from the lookup name PT000001.
            // The assert expects the tab event to restore the panel's document and search text.
            string tab = Post(new[] { "ZZEventArgs", "RETRIEVE;ACTIVETAB", "ZZEventStatus", "VIEW", "Txt_PSCHDTM_PSC_NO", "PS000001" }
                .Concat(panels.SelectMany(p => new[] { p, Field(lookup, p) })).ToArray());
            Assert.Equal("PT000001|yard|[PT000001]", Field(tab, "Txt_PSCHDTM_PSC_NO") + "|" + Field(tab, "Txt_Quick_Lookup") + "|" + Grid(tab));
            // With no search column chosen, the column panel field is expected to come back empty.
            string plain = Post("ZZEventArgs", "RETRIEVE;LOOKUP", "ZZEventStatus", "VIEW", "Txt_Quick_Lookup", "PS000002", "Txt_Quick_Field", "");
            Assert.Equal("PS000002|", Field(plain, "Txt_PSCHDTM_PSC_NO") + "|" + Field(plain, panels[1]));
        }

        [Fact]
        public void Code_fields_offer_their_master_codes()
        {
            string html = Page("ZZLiveBlock=DEMO");
            // Each pair gives a datalist id and the master codes that the list is expected to
            // offer, in order.
            foreach (string[] list in new[] { new[] { "COMP_CODE", "C01 C02" }, new[] { "BXD20124A", "PS PT" }, new[] { "WH_CODE", "W01 W02" } })
                Assert.Equal(list[1], string.Join(" ", Regex.Matches(Regex.Match(html, "<datalist id=\"lst_" + list[0] + "\">(.*?)</datalist>").Groups[1].Value,
                    "value=\"([^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value)));
        }

        [Fact]
        public void User_defined_fields_and_dependencies_reach_the_form()
        {
            // Type codes D, L and N and an empty one are expected to render as date, checkbox,
            // number and text inputs. COLUMN_NULLABLE 'NO' adds " *" to the label. WEIGHT has no
            // name of its own, so its LABEL_ID is expected to lend it the caption "Reference". The
            // ZZXDEPEND row ties the warehouse field to the company field.
            Exec("INSERT INTO ZZCDF (UID_CODE, CDF_CODE, CDF_TP_CODE, LABEL_ID, CDF_NAME01, ORDINAL, COLUMN_NULLABLE) VALUES"
                + " ('UID08027A', 'DUE', 'D', '', 'Due date', 109000, 'NO'), ('UID08027A', 'URGENT', 'L', '', 'Urgent', 109001, 'YES'),"
                + " ('UID08027A', 'WEIGHT', 'N', 'lbl_REFX_NO', '', 109002, 'YES'), ('UID08027A', 'NOTE', '', '', 'Note', 109003, 'YES');"
                + "INSERT INTO ZZXDEPEND VALUES ('UID08027A', 'Txt_PSCHDTM_WH_CODE', 'Txt_PSCHDTM_COMP_CODE')");
            string html = Page("ZZLiveBlock=DEMO");
            Assert.Contains("<th>Due date *</th><td colspan=\"1\"><input type=\"date\" name=\"Txt_CDF_DUE\"", html);
            Assert.Contains("<th>Urgent</th><td colspan=\"1\"><input type=\"checkbox\" name=\"Txt_CDF_URGENT\"", html);
            Assert.Contains("<th>Reference</th><td colspan=\"1\"><input type=\"number\" name=\"Txt_CDF_WEIGHT\"", html);
            Assert.Contains("<th>Note</th><td colspan=\"1\"><input type=\"text\" name=\"Txt_CDF_NOTE\"", html);
            // The dependency row is expected to come out as a ZZDepend script call with both field
            // names.
            Assert.Contains("ZZDepend(\"Txt_PSCHDTM_WH_CODE\",\"Txt_PSCHDTM_COMP_CODE\");", html);
        }
    }
}
