/*
 * The model UID08027AM is called directly, without the page, and its returned entities are checked
 * through their PSC_NO, fields, DATA_STATUS_CODE and the Name and Logistic of their Exceptions.
 * DbTest.Model opens a writeable StreamContext per model, and tests that write call Trans.Commit
 * before reading back with Scalar. Scalar opens its own connection and sees only committed rows.
 * Most asserts rest on the demo documents PS000001 and PS000002 of company C01 and PT000001 of
 * company C02. Some tests change rows first through Exec.
 */
using System.Collections.Generic;
using System.Linq;
using Dot.StreamObject;
using Ixlelin.Framework.Business;
using Ixlelin.UserPanel;
using Xunit;

namespace Ixlelin.Tests
{
    /// <summary>The jobs of the model UID08027AM on the demo data.</summary>
    public class ModelTests : DbTest
    {
        /// <summary>
        /// Builds the event from the code alone. Only LOOKUP also carries the search column and
        /// text in Data. The entity carries the current number and P_DATA.
        /// </summary>
        private static UID08027AE Retrieve(UID08027AM model, string code, string number = "", string pData = "", string column = "", string data = "")
        {
            XEventArgs args = new XEventArgs { UDEF_CODE = code };
            if (code == "LOOKUP")
            {
                args.Data["LOOKUP_COLUMN_NAME"] = column;
                args.Data["LOOKUP_DATA"] = data;
            }
            return model.Retrieves(args, new UID08027AE { PSC_NO = number, P_DATA = pData });
        }

        private static string Errors(UID08027AE entity)
        {
            // Renders each exception as its Name and Logistic code, for example "PSC_NO DataEOF",
            // joined by commas; no exceptions give "".
            return string.Join(",", entity.Exceptions.Select(e => e.Name + " " + e.Logistic));
        }

        private static UID08027AE NewDocument(string company, string orderType, string warehouse = "W01")
        {
            // ODTP_STATUS "X" is set on purpose: AddNew is expected to replace it with "Draft".
            return new UID08027AE { COMP_CODE = company, ODTP_CODE = orderType, WH_CODE = warehouse, REFX_NO = "R-9", ODTP_RMKS = "New one", ODTP_STATUS = "X" };
        }

        [Fact]
        public void Navigation_moves_through_the_numbers_in_order()
        {
            UID08027AM model = Model();
            Assert.Equal("PS000001", Retrieve(model, "FIRST").PSC_NO);
            Assert.Equal("PT000001", Retrieve(model, "LAST").PSC_NO);
            Assert.Equal("PS000002", Retrieve(model, "NEXT", "PS000001").PSC_NO);
            // The asserts expect P_DATA to win over PSC_NO: NEXT from PS000001 alone gives
            // PS000002, but with P_DATA PS000002 it gives PT000001.
            Assert.Equal("PT000001", Retrieve(model, "NEXT", "PS000001", "PS000002").PSC_NO);
            Assert.Equal("PS000001", Retrieve(model, "PREV", "PS000002").PSC_NO);
            Assert.Equal("PS000001", Retrieve(model, "CANCEL").PSC_NO);
            Assert.Equal("PS000002", Retrieve(model, "ACTIVETAB", "PS000002").PSC_NO);
            // An empty code is expected to load the given number with all its fields and the
            // status Verified.
            UID08027AE shown = Retrieve(model, "", "PS000002");
            Assert.Equal(new[] { "C01", "PS", "C", "W02", "REF-200", "Posted delivery", "2026-01-06 10:00:00", "ADMIN", "HQ", "Verified" },
                new[] { shown.COMP_CODE, shown.ODTP_CODE, shown.ODTP_STATUS, shown.WH_CODE, shown.REFX_NO, shown.ODTP_RMKS, shown.UZADD_DATE, shown.UZADD_USER, shown.USECURITY_CODE1, shown.DATA_STATUS_CODE });
        }

        [Fact]
        public void Navigation_runs_backwards_when_ZZOrderByAsc_is_NO()
        {
            // With the ZZOrderByAsc setting stored as NO, FIRST and LAST swap, and NEXT from
            // PS000002 goes down to PS000001.
            Exec("INSERT INTO ZZSETTING VALUES ('ZZOrderByAsc', 'NO')");
            UID08027AM model = Model();
            Assert.Equal("PT000001", Retrieve(model, "FIRST").PSC_NO);
            Assert.Equal("PS000001", Retrieve(model, "LAST").PSC_NO);
            Assert.Equal("PS000001", Retrieve(model, "NEXT", "PS000002").PSC_NO);
            Assert.Equal("PT000001", Retrieve(model, "PREV", "PS000002").PSC_NO);
        }

        [Fact]
        public void The_ends_report_EOF_BOF_and_an_empty_table_Blank()
        {
            UID08027AM model = Model();
            Assert.Equal("PSC_NO DataEOF", Errors(Retrieve(model, "NEXT", "PT000001")));
            Assert.Equal("PSC_NO DataBOF", Errors(Retrieve(model, "PREV", "PS000001")));
            // A lookup that finds nothing is expected to raise no error. It only leaves the entity
            // Unproven.
            UID08027AE missing = Retrieve(model, "LOOKUP", "", "", "PSCHDTM.REFX_NO", "nothing like it");
            Assert.Equal(new[] { "", "Unproven" }, new[] { Errors(missing), missing.DATA_STATUS_CODE });
            // With the table empty, FIRST and LAST report DataBlank. CANCEL still returns a
            // Verified entity without errors.
            Exec("DELETE FROM PSCHDTM");
            Assert.Equal("PSC_NO DataBlank", Errors(Retrieve(model, "FIRST")));
            Assert.Equal("PSC_NO DataBlank", Errors(Retrieve(model, "LAST")));
            UID08027AE cancelled = Retrieve(model, "CANCEL");
            Assert.Equal("Verified|", cancelled.DATA_STATUS_CODE + "|" + Errors(cancelled));
        }

        [Fact]
        public void Lookup_searches_one_column_or_any_column_of_the_list()
        {
            UID08027AM model = Model();
            // "tr-3" in lowercase is expected to match PT000001's reference, so the search ignores
            // case. The same text in the remarks column finds nothing.
            Assert.Equal("PT000001", Retrieve(model, "LOOKUP", "", "", "PSCHDTM.REFX_NO", "tr-3").PSC_NO);
            Assert.Equal("Unproven", Retrieve(model, "LOOKUP", "", "", "PSCHDTM.ODTP_RMKS", "tr-3").DATA_STATUS_CODE);
            // The list starts with an empty entry, which is expected to be skipped. "POSTED"
            // matches PS000002's remark "Posted delivery".
            Assert.Equal("PS000002", Retrieve(model, "LOOKUP", "", "", ";PSCHDTM.PSC_NO;PSCHDTM.ODTP_RMKS", "POSTED").PSC_NO);
        }

        [Fact]
        public void Retrieves_see_only_rows_of_the_users_security_codes()
        {
            // PZ000001 sorts after PT000001 but carries security code BR. The ADMIN user's rows
            // show code HQ, so LAST is expected to stay at PT000001 and NEXT past it to report
            // DataEOF.
            Exec("INSERT INTO PSCHDTM (PSC_NO, COMP_CODE, ODTP_CODE, ZSECURITY_CODE1) VALUES ('PZ000001', 'C01', 'PS', 'BR')");
            UID08027AM model = Model();
            Assert.Equal("PT000001", Retrieve(model, "LAST").PSC_NO);
            Assert.Equal("PSC_NO DataEOF", Errors(Retrieve(model, "NEXT", "PT000001")));
            // NOBODY is expected to lack the screen's access right, reported under the screen
            // code.
            Assert.Equal("UID08027A NotAccessRight", Errors(Retrieve(Model("NOBODY"), "FIRST")));
        }

        [Fact]
        public void Default_fills_only_empty_fields()
        {
            // Defaults exist for the company, the warehouse and the remarks but not for the order
            // type. WH_CODE already holds W01 and keeps it, while ODTP_CODE stays "".
            Exec("INSERT INTO ZZDEFAULT VALUES ('UID08027A', 'COMP_CODE', 'C02'), ('UID08027A', 'WH_CODE', 'W02'), ('UID08027A', 'ODTP_RMKS', 'Default remark')");
            UID08027AM model = Model();
            UID08027AE entity = model.Default(new UID08027AE { WH_CODE = "W01" });
            Assert.Equal(new[] { "C02", "W01", "Default remark", "" }, new[] { entity.COMP_CODE, entity.WH_CODE, entity.ODTP_RMKS, entity.ODTP_CODE });
            // The list form applies the same rule to each entity: the empty one gets C02 and the
            // one with C01 keeps it.
            List<UID08027AE> list = model.Default(new List<UID08027AE> { new UID08027AE(), new UID08027AE { COMP_CODE = "C01" } });
            Assert.Equal(new[] { "C02", "C01" }, list.Select(e => e.COMP_CODE));
        }

        [Fact]
        public void AddNew_numbers_stamps_and_saves_a_draft()
        {
            UID08027AM model = Model();
            // The two new C01/PS documents are expected to get PS000003 and PS000004. ZZHDKeyLib
            // counts LAST_NO up per company, order type and class, and writes the number as
            // ODTP_CODE plus six digits.
            UID08027AE first = model.AddNew(NewDocument("C01", "PS", "W02"));
            UID08027AE second = model.AddNew(NewDocument("C01", "PS"));
            // The commit is needed because Scalar reads through a separate connection.
            Trans.Commit();
            Assert.Equal(new[] { "PS000003", "PS000004", "", "" }, new[] { first.PSC_NO, second.PSC_NO, Errors(first), Errors(second) });
            Assert.Equal(new[] { "C01", "PS", "W02", "Draft", "Verified", "ADMIN", "HQ" },
                new[] { first.COMP_CODE, first.ODTP_CODE, first.WH_CODE, first.ODTP_STATUS, first.DATA_STATUS_CODE, first.UZADD_USER, first.USECURITY_CODE1 });
            // The query reads PS000003's stored fields together with the counter, which must now
            // be 4. The ZADD_DATE check proves that the add stamp was set just now.
            Assert.Equal("C01|PS|W02|Draft|R-9|New one|ADMIN|HQ|90|4",
                Scalar("SELECT CONCAT_WS('|', COMP_CODE, ODTP_CODE, WH_CODE, ODTP_STATUS, REFX_NO, ODTP_RMKS, ZADD_USER, ZSECURITY_CODE1, ZSECURITY_RIGHT,"
                    + " (SELECT LAST_NO FROM ZZHDKEY WHERE COMP_CODE = 'C01' AND ODTP_CODE = 'PS')) FROM PSCHDTM WHERE PSC_NO = 'PS000003' AND ZADD_DATE > now() - interval '1 hour'"));
        }

        [Fact]
        public void AddNew_refuses_missing_unknown_and_taken()
        {
            UID08027AM model = Model();
            // The empty company and order type are reported as missing; the warehouse W01 is
            // known, so it raises nothing.
            Assert.Equal("COMP_CODE DataMiss,ODTP_CODE DataMiss", Errors(model.AddNew(NewDocument("", ""))));
            Assert.Equal("COMP_CODE DataNotFd,ODTP_CODE DataNotFd,WH_CODE DataNotFd", Errors(model.AddNew(NewDocument("C09", "XX", "W09"))));
            // C02 has no counter row for PS yet, so ZZHDKeyLib inserts LAST_NO 1. That yields
            // PS000001, which C01 already holds, so DataExist is expected with the taken number in
            // Refx.
            UID08027AE taken = model.AddNew(NewDocument("C02", "PS"));
            Assert.Equal("PSC_NO DataExist PS000001", Errors(taken) + " " + taken.Exceptions[0].Refx);
            Assert.Equal("UID08027A NotAddnewRight", Errors(Model("NOBODY").AddNew(NewDocument("C01", "PS"))));
            // After the commit, the count is still the three demo documents, so none of the
            // refused documents was saved.
            Trans.Commit();
            Assert.Equal("3", Scalar("SELECT COUNT(*) FROM PSCHDTM"));
        }

        [Fact]
        public void Update_saves_the_fields_and_the_change_stamp()
        {
            UID08027AM model = Model();
            UID08027AE entity = Retrieve(model, "", "PS000001");
            entity.ODTP_RMKS = "Changed";
            entity.WH_CODE = "W02";
            entity = model.Update(entity);
            Trans.Commit();
            // The change stamp gets ADMIN, while the add date read with the entity stays as it
            // was.
            Assert.Equal(new[] { "", "ADMIN", "2026-01-05 09:00:00", "W02" }, new[] { Errors(entity), entity.UZCHG_USER, entity.UZADD_DATE, entity.WH_CODE });
            Assert.Equal("Changed|W02|ADMIN|HQ", Scalar("SELECT CONCAT_WS('|', ODTP_RMKS, WH_CODE, ZCHG_USER, ZSECURITY_CODE1) FROM PSCHDTM WHERE PSC_NO = 'PS000001' AND ZCHG_DATE IS NOT NULL"));
        }

        [Fact]
        public void Update_refuses_posted_unknown_and_out_of_right()
        {
            UID08027AM model = Model();
            // PS000002 has status C and is expected to be refused as Posted by an exception, not
            // by an entry in the exception list. An unknown number is refused the same way with
            // DataNotFd.
            Assert.Equal("Posted", Assert.Throws<LogisticException>(() => model.Update(Retrieve(model, "", "PS000002"))).Logistic);
            Assert.Equal("DataNotFd", Assert.Throws<LogisticException>(() => model.Update(new UID08027AE { PSC_NO = "PS999999", COMP_CODE = "C01", ODTP_CODE = "PS" })).Logistic);
            // Setting the row's ZSECURITY_RIGHT to 95 is expected to put it outside ADMIN's update
            // right. The update then finds no row and records DataNotFd on the entity instead of
            // throwing.
            Exec("UPDATE PSCHDTM SET ZSECURITY_RIGHT = 95 WHERE PSC_NO = 'PS000001'");
            Assert.Equal("PSC_NO DataNotFd", Errors(model.Update(Retrieve(model, "", "PS000001"))));
            Assert.Equal("UID08027A NotUpdateRight", Errors(Model("NOBODY").Update(new UID08027AE { PSC_NO = "PS000001" })));
        }

        [Fact]
        public void Delete_removes_the_header_and_its_lines()
        {
            UID08027AM model = Model();
            Assert.Equal("", Errors(model.Delete(new UID08027AE { PSC_NO = "PT000001" })));
            Trans.Commit();
            // Three counts are expected: no PT000001 header, no lines left in PSCDTLM, and two
            // headers left. The + 1 makes that last count read 3.
            Assert.Equal("0|0|3", Scalar("SELECT CONCAT_WS('|', (SELECT COUNT(*) FROM PSCHDTM WHERE PSC_NO = 'PT000001'),"
                + " (SELECT COUNT(*) FROM PSCDTLM), (SELECT COUNT(*) FROM PSCHDTM) + 1)"));
        }

        [Fact]
        public void Delete_refuses_posted_empty_and_without_right()
        {
            UID08027AM model = Model();
            // A posted document is refused by an exception. An empty number and a missing right
            // are recorded on the entity instead.
            Assert.Equal("Posted", Assert.Throws<LogisticException>(() => model.Delete(new UID08027AE { PSC_NO = "PS000002" })).Logistic);
            Assert.Equal("PSC_NO DataMiss", Errors(model.Delete(new UID08027AE())));
            Assert.Equal("UID08027A NotDeleteRight", Errors(Model("NOBODY").Delete(new UID08027AE { PSC_NO = "PS000001" })));
        }

        [Fact]
        public void Verify_of_a_list_checks_each_and_UserDefine_changes_nothing()
        {
            UID08027AM model = Model();
            // The first entity's number has spaces around it and is expected back trimmed; its
            // company and order type differ from the stored ones, yet it raises no error. The
            // second lacks an order type and gets DataMiss.
            List<UID08027AE> checkedList = model.Verify(new List<UID08027AE> { new UID08027AE { PSC_NO = " PS000001 ", COMP_CODE = "C02", ODTP_CODE = "PT" },
                new UID08027AE { PSC_NO = "PT000001", COMP_CODE = "C01" } });
            Assert.Equal(new[] { "PS000001|C02|", "PT000001|C01|ODTP_CODE DataMiss" }, checkedList.Select(e => e.PSC_NO + "|" + e.COMP_CODE + "|" + Errors(e)));
            UID08027AE entity = new UID08027AE { PSC_NO = "PS000001" };
            // UserDefine is expected to return the same instance, unchanged and without errors.
            Assert.Same(entity, model.UserDefine(new XEventArgs(), entity));
            Assert.Equal("PS000001|", entity.PSC_NO + "|" + Errors(entity));
        }
    }
}
