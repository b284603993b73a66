using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework.Util;
using Ixlelin.UserPanel;
using Npgsql;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ixlelin.Tests
{
    /// <summary>Each test starts on the test database laid anew from the framework, schema and demo SQL.</summary>
    public abstract class DbTest : IDisposable
    {
        private static readonly string Root = FindRoot(AppDomain.CurrentDomain.BaseDirectory);
        private readonly List<StreamContext> _Contexts = new List<StreamContext>();
        protected StreamContext Trans;

        static DbTest()
        {
            // The first request that System.Web reads swaps in the configuration of a hosted site, which
            // outside a host finds nothing; the test process keeps reading its own App.config.
            FieldInfo system = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
            object own = system.GetValue(null);
            try
            {
                new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(new StringWriter())).Request[""]?.ToString();
            }
            catch (NullReferenceException)
            {
            }
            system.SetValue(null, own);
        }

        protected DbTest()
        {
            Exec("DROP SCHEMA public CASCADE; CREATE SCHEMA public;"
                + File.ReadAllText(Path.Combine(Root, "stubs/framework.sql")) + File.ReadAllText(Path.Combine(Root, "db/schema.sql"))
                + File.ReadAllText(Path.Combine(Root, "stubs/demo.sql")));
        }

        public void Dispose()
        {
            _Contexts.ForEach(c => c.Close());
            HttpContext.Current = null;
        }

        protected static void Exec(string sql)
        {
            Scalar(sql);
        }

        /// <summary>Runs SQL on the test database and gives the first value of its result.</summary>
        protected static string Scalar(string sql)
        {
            using (var connection = new NpgsqlConnection(ConfigurationManager.ConnectionStrings[ZZGeneral.DbName()].ConnectionString))
            {
                connection.Open();
                return Convert.ToString(new NpgsqlCommand(sql, connection).ExecuteScalar());
            }
        }

        /// <summary>The model as the controller joins it: a writeable context, live block DEMO, the given user.</summary>
        protected UID08027AM Model(string logonId = "ADMIN")
        {
            Trans = new StreamContext(ZZGeneral.DbName()) { Writeable = true };
            _Contexts.Add(Trans);
            UID08027AM model = new UID08027AM { Trans = Trans, ZZLiveBlock = "DEMO", ZZLOGON_ID = logonId };
            model.Initialize();
            return model;
        }

        /// <summary>One request through the controller, as the page runs it; the query carries the posted values.</summary>
        protected static string Page(string query)
        {
            HttpContext context = new HttpContext(new HttpRequest("UID08027A.aspx", "http://localhost/UID08027A.aspx", query), new HttpResponse(new StringWriter()));
            HttpContext.Current = context;
            UID08027AUI page = new UID08027AUI();
            page.OnInit(context);
            page.Process();
            StringWriter html = new StringWriter();
            page.Render(new HtmlTextWriter(html));
            return html.ToString();
        }

        /// <summary>A request of live block DEMO (unless given) after the first, with the name/value pairs given.</summary>
        protected static string Post(params string[] pairs)
        {
            string query = "ZZLiveBlock=DEMO&IsPostBack=YES";
            for (int i = 0; i < pairs.Length; i += 2)
                query += "&" + Uri.EscapeDataString(pairs[i]) + "=" + Uri.EscapeDataString(pairs[i + 1]);
            return Page(query);
        }

        /// <summary>The value that the page writes into the field of that name.</summary>
        protected static string Field(string html, string name)
        {
            Match match = Regex.Match(html, "name=\"" + Regex.Escape(name) + "\"[^>]*?(value=\"([^\"]*)\"[^>]*>|>([^<]*)</textarea>)");
            return HttpUtility.HtmlDecode(match.Groups[2].Success ? match.Groups[2].Value : match.Groups[3].Value);
        }

        private static string FindRoot(string directory)
        {
            while (!File.Exists(Path.Combine(directory, "stubs/framework.sql")))
                directory = Path.GetDirectoryName(directory.TrimEnd('/'));
            return directory;
        }
    }
}
