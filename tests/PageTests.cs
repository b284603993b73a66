/*
 * Drives screen UID08027A the way a browser would: each test sends one GET or a form post of
 * name/value pairs, then checks the returned HTML and the stored rows. ZZEventArgs names the job
 * (RETRIEVE with a direction, DEFAULT, SAVE, DELETE), ZZEventStatus names the mode the page should
 * show next, and ZZVIEW_STATUS_CODE carries the mode the form was in. Expected values assume the
 * seeded documents PS000001 and PS000002 for C01 and PT000001 for C02, with PS000002 already
 * posted.
 */
using System.Linq;
using Xunit;

namespace Ixlelin.Tests
{
    /// <summary>The screen's jobs as a browser runs them: one request through UID08027AUI each, values posted by name.</summary>
    public class PageTests : DbTest
    {
        /// <summary>
        /// Reads four header fields and the view mode back from the page and joins them with bars,
        /// so every empty field still keeps its place; a page showing no document and no mode gives
        /// "||||".
        /// </summary>
        private static string Shown(string html)
        {
            return string.Join("|", new[] { "PSC_NO", "COMP_CODE", "ODTP_STATUS", "ODTP_RMKS" }.Select(c => Field(html, "Txt_PSCHDTM_" + c)))
                + "|" + Field(html, "ZZVIEW_STATUS_CODE");
        }

        [Fact]
        public void Open_shows_the_first_document_the_view_toolbar_and_the_security_captions()
        {
            // Opening through a live block with no event shows the first document, and the mode
            // field stays empty, hence the trailing bar on the next line.
            string html = Page("ZZLiveBlock=DEMO");
            Assert.Equal("PS000001|C01|Draft|First delivery|", Shown(html));
            Assert.Equal("YES", Field(html, "IsPostBack"));
            Assert.Contains("name=\"Btn_EDIT\"", html);
            Assert.DoesNotContain("name=\"Btn_SAVE\"", html);
            Assert.Contains("id=\"Txt_PSCHDTM_USECURITY_CODE1\">HQ<", html);
            // Once the SECURITY_CODE right row is gone, the next render must no longer contain the
            // user audit field.
            Exec("DELETE FROM ZZDOCSRIGHT WHERE RIGHT_CODE = 'SECURITY_CODE'");
            Assert.DoesNotContain("Txt_PSCHDTM_UZADD_USER", Page("ZZLiveBlock=DEMO"));
        }

        [Fact]
        public void Navigation_buttons_move_and_report_the_ends()
        {
            Assert.Equal("PS000002", Field(Post("ZZEventArgs", "RETRIEVE;NEXT", "ZZEventStatus", "VIEW", "Txt_PSCHDTM_PSC_NO", "PS000001"), "Txt_PSCHDTM_PSC_NO"));
            Assert.Equal("PS000001", Field(Post("ZZEventArgs", "RETRIEVE;PREV", "ZZEventStatus", "VIEW", "Txt_PSCHDTM_PSC_NO", "PS000002"), "Txt_PSCHDTM_PSC_NO"));
            // LAST is expected to land on PT000001, so that key sorts after both PS keys.
            Assert.Equal("PT000001", Field(Post("ZZEventArgs", "RETRIEVE;LAST", "ZZEventStatus", "VIEW"), "Txt_PSCHDTM_PSC_NO"));
            Assert.Equal("PS000001", Field(Post("ZZEventArgs", "RETRIEVE;FIRST", "ZZEventStatus", "VIEW"), "Txt_PSCHDTM_PSC_NO"));
            // NEXT from the last document reports DataEOF on PSC_NO and keeps PT000001 on the
            // page; PREV from the first reports DataBOF in the same way.
            string end = Post("ZZEventArgs", "RETRIEVE;NEXT", "ZZEventStatus", "VIEW", "Txt_PSCHDTM_PSC_NO", "PT000001");
            Assert.Contains("PSC_NO: DataEOF", end);
            Assert.Equal("PT000001", Field(end, "Txt_PSCHDTM_PSC_NO"));
            Assert.Contains("PSC_NO: DataBOF", Post("ZZEventArgs", "RETRIEVE;PREV", "ZZEventStatus", "VIEW", "Txt_PSCHDTM_PSC_NO", "PS000001"));
        }

        [Fact]
        public void A_link_or_a_typed_number_opens_that_document()
        {
            Assert.Equal("PS000002", Field(Page("ZZLiveBlock=DEMO&lnk_PSCHDTM_PSC_NO=PS000002"), "Txt_PSCHDTM_PSC_NO"));
            // When a link and a typed number are posted together, the typed PT000001 is the one
            // shown.
            Assert.Equal("PT000001|C02|Draft|Transfer to yard|", Shown(Post("Txt_PSCHDTM_PSC_NO", "PT000001", "lnk_PSCHDTM_PSC_NO", "PS000002")));
        }

        [Fact]
        public void New_shows_the_defaults_and_Save_creates_a_draft()
        {
            // Default rows for the screen supply COMP_CODE, so the new form shows C01 while the
            // number and status stay blank.
            Exec("INSERT INTO ZZDEFAULT VALUES ('UID08027A', 'COMP_CODE', 'C01'), ('UID08027A', 'ODTP_CODE', 'PS')");
            string form = Post("ZZEventArgs", "DEFAULT", "ZZEventStatus", "ADDNEW");
            Assert.Equal("|C01||ADDNEW", Field(form, "Txt_PSCHDTM_PSC_NO") + "|" + Field(form, "Txt_PSCHDTM_COMP_CODE") + "|" + Field(form, "Txt_PSCHDTM_ODTP_STATUS") + "|" + Field(form, "ZZVIEW_STATUS_CODE"));
            // In ADDNEW mode the company field must not carry the readonly markup that the view
            // render uses.
            Assert.DoesNotContain("name=\"Txt_PSCHDTM_COMP_CODE\" id=\"Txt_PSCHDTM_COMP_CODE\" size=\"8\" readonly", form);
            Assert.Contains("name=\"Btn_SAVE\"", form);
            // Saving a new PS document numbers it PS000003, the next after the two seeded PS keys,
            // gives it status Draft and returns to VIEW.
            string saved = Post("ZZVIEW_STATUS_CODE", "ADDNEW", "ZZEventArgs", "SAVE", "ZZEventStatus", "VIEW",
                "Txt_PSCHDTM_COMP_CODE", "C01", "Txt_PSCHDTM_ODTP_CODE", "PS", "Txt_PSCHDTM_ODTP_RMKS", "Typed in");
            Assert.Equal("PS000003|C01|Draft|Typed in|VIEW", Shown(saved));
            Assert.Equal("Typed in", Scalar("SELECT ODTP_RMKS FROM PSCHDTM WHERE PSC_NO = 'PS000003'"));
            // Leaving out COMP_CODE makes the save fail with DataMiss. The form stays in ADDNEW
            // and keeps the typed remark.
            string refused = Post("ZZVIEW_STATUS_CODE", "ADDNEW", "ZZEventArgs", "SAVE", "ZZEventStatus", "VIEW", "Txt_PSCHDTM_ODTP_CODE", "PS", "Txt_PSCHDTM_ODTP_RMKS", "Kept");
            Assert.Contains("COMP_CODE: DataMiss", refused);
            Assert.Equal("|||Kept|ADDNEW", Shown(refused));
        }

        [Fact]
        public void Edit_and_Save_stores_the_change_but_not_on_a_posted_document()
        {
            string edit = Post("ZZEventArgs", "RETRIEVE;EDIT", "ZZEventStatus", "UPDATE", "Txt_PSCHDTM_PSC_NO", "PS000001");
            Assert.Equal("PS000001|C01|Draft|First delivery|UPDATE", Shown(edit));
            string saved = Post("ZZVIEW_STATUS_CODE", "UPDATE", "ZZEventArgs", "SAVE", "ZZEventStatus", "VIEW", "Txt_PSCHDTM_PSC_NO", "PS000001",
                "Txt_PSCHDTM_COMP_CODE", "C01", "Txt_PSCHDTM_ODTP_CODE", "PS", "Txt_PSCHDTM_ODTP_STATUS", "Draft", "Txt_PSCHDTM_ODTP_RMKS", "Edited");
            Assert.Equal("PS000001|C01|Draft|Edited|VIEW", Shown(saved));
            // The change is stored together with ADMIN in ZCHG_USER; || is SQL string
            // concatenation here.
            Assert.Equal("Edited|ADMIN", Scalar("SELECT ODTP_RMKS || '|' || ZCHG_USER FROM PSCHDTM WHERE PSC_NO = 'PS000001'"));
            // A save against the posted PS000002 is refused with a Posted message, and the stored
            // remark stays as seeded.
            string posted = Post("ZZVIEW_STATUS_CODE", "UPDATE", "ZZEventArgs", "SAVE", "ZZEventStatus", "VIEW", "Txt_PSCHDTM_PSC_NO", "PS000002",
                "Txt_PSCHDTM_COMP_CODE", "C01", "Txt_PSCHDTM_ODTP_CODE", "PS", "Txt_PSCHDTM_ODTP_RMKS", "Not stored");
            Assert.Contains("PSC_NO: Posted PS000002", posted);
            Assert.Equal("Posted delivery", Scalar("SELECT ODTP_RMKS FROM PSCHDTM WHERE PSC_NO = 'PS000002'"));
            // A REFX_NO too long for its column makes the database reject the update. The error is
            // shown with the screen id prefixed, and the earlier "Edited" remark is left
            // unchanged.
            string failed = Post("ZZVIEW_STATUS_CODE", "UPDATE", "ZZEventArgs", "SAVE", "ZZEventStatus", "VIEW", "Txt_PSCHDTM_PSC_NO", "PS000001",
                "Txt_PSCHDTM_COMP_CODE", "C01", "Txt_PSCHDTM_ODTP_CODE", "PS", "Txt_PSCHDTM_ODTP_RMKS", "Not stored", "Txt_PSCHDTM_REFX_NO", "A REFERENCE LONGER THAN ITS COLUMN");
            Assert.Matches("<p class=\"message\">UID08027A: [^<]*value too long", failed);
            Assert.Equal("Edited", Scalar("SELECT ODTP_RMKS FROM PSCHDTM WHERE PSC_NO = 'PS000001'"));
        }

        [Fact]
        public void Delete_shows_the_next_document_and_removes_the_lines()
        {
            // Adds PU000001 with a single line, so that deleting PT000001 leaves a following
            // document to move to.
            Exec("INSERT INTO PSCHDTM (PSC_NO, COMP_CODE, ODTP_CODE, ZSECURITY_CODE1) VALUES ('PU000001', 'C01', 'PS', 'HQ');"
                + "INSERT INTO PSCDTLM VALUES ('PU000001', 1, 'Lone line')");
            string html = Post("ZZEventArgs", "DELETE", "ZZEventStatus", "VIEW", "Txt_PSCHDTM_PSC_NO", "PT000001");
            Assert.Equal("PU000001|VIEW", Field(html, "Txt_PSCHDTM_PSC_NO") + "|" + Field(html, "ZZVIEW_STATUS_CODE"));
            // "0|1" means PT000001 is gone and one line is left in the whole line table.
            Assert.Equal("0|1", Scalar("SELECT (SELECT COUNT(*) FROM PSCHDTM WHERE PSC_NO = 'PT000001') || '|' || (SELECT COUNT(*) FROM PSCDTLM)"));
        }

        [Fact]
        public void Cancel_during_New_returns_to_view()
        {
            // CANCEL while adding drops the typed remark and shows the first document in VIEW mode
            // again.
            string html = Post("ZZVIEW_STATUS_CODE", "ADDNEW", "ZZEventArgs", "RETRIEVE;CANCEL", "ZZEventStatus", "VIEW", "Txt_PSCHDTM_ODTP_RMKS", "Dropped");
            Assert.Equal("PS000001|C01|Draft|First delivery|VIEW", Shown(html));
            Assert.Contains("name=\"Btn_NEW\"", html);
        }

        [Fact]
        public void An_unknown_live_block_has_no_access()
        {
            // An unknown live block gets NotAccessRight and a page with every shown field empty.
            string html = Page("ZZLiveBlock=NOBODY");
            Assert.Contains("UID08027A: NotAccessRight", html);
            Assert.Equal("||||", Shown(html));
        }
    }
}
