/*
 * Calls the model's Search job directly rather than through the page, passing column/value filters
 * in XEventArgs. The tests check the rows returned, the Base64 PK_DATA key built for each row, the
 * extra row read beyond Top, how filters combine and what happens without the access right.
 */
using System.Linq;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;
using Ixlelin.UserPanel;
using Xunit;

namespace Ixlelin.Tests
{
    /// <summary>The model's Search job on query QID08027A.</summary>
    public class SearchTests : DbTest
    {
        /// <summary>
        /// Pairs are read two at a time into numbered keys: pairs[0] and pairs[1] become T1 and V1,
        /// pairs[2] and pairs[3] become T2 and V2.
        /// </summary>
        private UID08027AE Search(string logonId, int top, params string[] pairs)
        {
            XEventArgs args = new XEventArgs { Top = top };
            for (int i = 0; i < pairs.Length; i += 2)
            {
                args.Data["T" + (i / 2 + 1)] = pairs[i];
                args.Data["V" + (i / 2 + 1)] = pairs[i + 1];
            }
            return Model(logonId).Search(args, new UID08027AE());
        }

        [Fact]
        public void Search_lists_one_companys_documents_with_their_keys()
        {
            Wxf rows = Search("ADMIN", 20, "PSCHDTM.COMP_CODE", "C01").Wxf;
            Assert.Equal(new[] { "PS000001|C01|REF-100", "PS000002|C01|REF-200" }, rows.Rows.Select(r => r["PSC_NO"] + "|" + r["COMP_CODE"] + "|" + r["REFX_NO"]));
            // PK_DATA holds the Base64 form of "PSC_NO=PS000002". Spliter decodes it and splits on
            // '|' and '=' so the key can be looked up by column name.
            Spliter key = new Spliter(rows.Rows[1]["PK_DATA"]) { Separator = '|', Separatorb = '=', DecodeBase64 = true };
            key.Split();
            Assert.Equal(new[] { ZZGeneral.Base64Encoder("PSC_NO=PS000002"), "PS000002" }, new[] { rows.Rows[1]["PK_DATA"], key["PSC_NO"] });
        }

        [Fact]
        public void Search_reads_one_row_more_than_the_page_size()
        {
            Exec("INSERT INTO PSCHDTM (PSC_NO, COMP_CODE, ODTP_CODE) SELECT 'PX' || n, 'C01', 'PS' FROM generate_series(10, 21) n");
            // With 14 C01 rows in total, Top 12 returns 13 rows and Top 2 returns 3, one more than
            // the page size each time.
            Assert.Equal(13, Search("ADMIN", 12, "PSCHDTM.COMP_CODE", "C01").Wxf.Rows.Count);
            Assert.Equal(3, Search("ADMIN", 2, "PSCHDTM.COMP_CODE", "C01").Wxf.Rows.Count);
        }

        [Fact]
        public void Two_pairs_narrow_and_an_unknown_column_is_ignored()
        {
            Assert.Equal(new[] { "PS000002" }, Search("ADMIN", 20, "PSCHDTM.COMP_CODE", "C01", "PSCHDTM.ODTP_RMKS", "posted").Wxf.Rows.Select(r => r["PSC_NO"]));
            // The unknown column filter is dropped rather than applied, so all three seeded
            // documents come back, including C02's PT000001.
            Assert.Equal(3, Search("ADMIN", 20, "PSCHDTM.NO_SUCH; DROP TABLE PSCHDTM", "C01").Wxf.Rows.Count);
        }

        [Fact]
        public void Search_without_the_access_right_gives_no_rows()
        {
            UID08027AE entity = Search("NOBODY", 20, "PSCHDTM.COMP_CODE", "C01");
            // Without the right, exactly one exception with Logistic NotAccessRight is recorded
            // and no rows are returned.
            Assert.Equal("NotAccessRight|0", entity.Exceptions.Single().Logistic + "|" + entity.Wxf.Rows.Count);
        }
    }
}
