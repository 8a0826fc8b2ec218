/*
 * Drives the user panel as a web request would: each page is rendered through UID02603DHandler
 * into a string, and the tests check fragments of the HTML. Page builds one request per call from
 * a query string, so every step of a scenario such as add, edit, update and delete is a separate
 * request that posts the fields again. Unlike the model tests, these share no transaction: Stored
 * and Sql open their own contexts, a request's writes are expected to stay in the database, and
 * the scenarios undo what they add. The static constructor runs before any request so that the
 * test's connection strings survive the loading of System.Web.
 */
using System;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Web;

using Dot.StreamObject;
using Ixlelin.Entity;
using Ixlelin.Framework.Util;
using Ixlelin.UserPanel;
using Xunit;

namespace Ixlelin.Tests
{
    /// The page as a request drives it: UID02603DUI's OnInit(HttpContext), Process(), Render(HtmlTextWriter)
    public class UID02603DUITests
    {
        /// <summary>
        /// A posted-back request from the LB-ADMIN live block in VIEW status, to which tests append
        /// the event and fields. Replace("=VIEW", "=ADDNEW") changes only the ZZVIEW_STATUS_CODE
        /// pair, because no other pair has a value starting with VIEW, so the result ends in
        /// ZZVIEW_STATUS_CODE=ADDNEW.
        /// </summary>
        private const string ADMIN = "ZZLiveBlock=LB-ADMIN&IsPostBack=1&ZZVIEW_STATUS_CODE=VIEW";

        /// Outside a web server Mono's System.Web would read a web.config that is not there: keep the test's configuration
        static UID02603DUITests()
        {
            // Keeps the configuration system that ConfigurationManager holds in its private static
            // configSystem field before HttpRuntime is loaded.
            FieldInfo objField = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
            object objSystem = objField.GetValue(null);
            // Forces HttpRuntime's static constructor to run now, before the saved object is put
            // back. Left for later, it would run on the first use of HttpRuntime, after the
            // restore.
            RuntimeHelpers.RunClassConstructor(typeof(HttpRuntime).TypeHandle);
            objField.SetValue(null, objSystem);
        }

        /// The page as the program serves it, through UID02603DHandler
        private static string Page(string query)
        {
            StringWriter objHtml = new StringWriter();
            // Uses a fixed local URL with the query string as the posted fields, and the response
            // writes into objHtml, so the returned string is the whole rendered page.
            new UID02603DHandler().ProcessRequest(new HttpContext(new HttpRequest("", "http://127.0.0.1/UID02603D.aspx", query), new HttpResponse(objHtml)));
            return objHtml.ToString();
        }

        private static string Field(string column, string value, bool editable = false)
        {
            // Builds the name and value attributes of one panel field: Field("LOGON_ID", "ADMIN")
            // gives name="Txt_ZNUSERTM_LOGON_ID" value="ADMIN". Callers append the attributes that
            // follow, such as maxlength and readonly, to check them as well.
            return "name=\"Txt_ZNUSERTM_" + column + "\" value=\"" + value + "\"" + (editable ? ">" : "");
        }

        private static ZNUSERTMEntity Stored(string logonId)
        {
            // Reads through a fresh context, so it sees only what a request stored. Verified stays
            // false when no row has the key, which the tests use to check that DAVE is absent.
            ZNUSERTMEntity objEntity = new ZNUSERTMEntity { LOGON_ID = logonId };
            new StreamContext(ZZGeneral.DbName()).RetrieveEntity(objEntity);
            return objEntity;
        }

        private static void Sql(string command)
        {
            // Open sends the command on a fresh context; a statement such as ALTER TABLE returns
            // no rows, so only its effect matters.
            new QueryRows(new StreamContext(ZZGeneral.DbName())) { CommandText = command }.Open();
        }

        [Fact]
        public void FirstLoad_ShowsTheFirstUser_WithFieldsLookupToolbarGridAndSecurityBlock()
        {
            // Without IsPostBack this is a first load, expected to show ADMIN, the first user,
            // with LOGON_ID read-only.
            string html = Page("ZZLiveBlock=LB-ADMIN");
            Assert.Contains("<form method=\"post\">", html);
            Assert.Contains(Field("LOGON_ID", "ADMIN") + " maxlength=\"10\" readonly>", html);
            Assert.Contains("<td>Role *</td>", html);
            Assert.Contains("<option value=\"ZNUSERTM.USER_NAME01\">User Name</option>", html);
            Assert.Contains("name=\"Txt_Quick_Find\"", html);
            Assert.Contains("value=\"NEXT\"", html);
            // BOB's PICKUP button is expected to put his key, Base64 encoded, into ZZEventOpts.
            Assert.Contains("value=\"PICKUP\" onclick=\"this.form.ZZEventOpts.value='" + ZZGeneral.Base64Encoder("LOGON_ID=BOB") + "'", html);
            Assert.Contains("<td>Security Code 1</td><td colspan=\"1\" rowspan=\"1\"><span>HQ</span>", html);
            Assert.Contains("<td>Phone</td>", html);
            Assert.Contains("<input type=\"hidden\" name=\"ZZLiveBlock\" value=\"LB-ADMIN\">", html);
        }

        [Fact]
        public void Browse_MovesThroughTheUsers_AndShowsTheMessageAtTheEnd()
        {
            // NEXT and PREV move from the posted LOGON_ID; LAST needs no key, and FIRST ignores
            // the posted BOB.
            Assert.Contains(Field("LOGON_ID", "ALICE"), Page(ADMIN + "&ZZEventArgs=NEXT&Txt_ZNUSERTM_LOGON_ID=ADMIN"));
            Assert.Contains(Field("LOGON_ID", "ALICE"), Page(ADMIN + "&ZZEventArgs=PREV&Txt_ZNUSERTM_LOGON_ID=BOB"));
            Assert.Contains(Field("LOGON_ID", "GUEST"), Page(ADMIN + "&ZZEventArgs=LAST"));
            Assert.Contains(Field("LOGON_ID", "ADMIN"), Page(ADMIN + "&ZZEventArgs=FIRST&Txt_ZNUSERTM_LOGON_ID=BOB"));
            // ACTIVETAB rereads the posted user and stays on BOB.
            Assert.Contains(Field("LOGON_ID", "BOB"), Page(ADMIN + "&ZZEventArgs=ACTIVETAB&Txt_ZNUSERTM_LOGON_ID=BOB"));
            // At the last clerk, NEXT shows the DataEOF message and keeps both posted fields as
            // they were.
            string html = Page(ADMIN + "&ZZEventArgs=NEXT&Txt_ZNUSERTM_LOGON_ID=GUEST&Txt_ZNUSERTM_ROLE_CODE=CLERK");
            Assert.Contains("LOGON_ID: The last user is reached DataEOF", html);
            Assert.Contains(Field("LOGON_ID", "GUEST"), html);
            Assert.Contains(Field("ROLE_CODE", "CLERK"), html);
        }

        [Fact]
        public void Lookup_InOneColumnOrAnyColumn_ShowsTheUserFound_AndFiltersTheGrid()
        {
            // Lim is found in USER_NAME01, giving BOB, and the grid is filtered down to that
            // match.
            string html = Page(ADMIN + "&ZZEventArgs=LOOKUP&Txt_Quick_Field=ZNUSERTM.USER_NAME01&Txt_Quick_Find=Lim");
            Assert.Contains(Field("LOGON_ID", "BOB"), html);
            Assert.Contains("<td>BOB</td>", html);
            Assert.DoesNotContain("<td>ALICE</td>", html);
            // ZZLOOKUP_ANY_COLUMN searches every column, so STORE, which is not in Bob Lim's name,
            // still finds BOB.
            Assert.Contains(Field("LOGON_ID", "BOB"), Page(ADMIN + "&ZZEventArgs=LOOKUP&Txt_Quick_Field=ZZLOOKUP_ANY_COLUMN&Txt_Quick_Find=STORE"));
            // When nothing matches, the page stays on the posted ALICE with no message. The hidden
            // column field is empty because no Txt_Quick_Field was posted.
            html = Page(ADMIN + "&ZZEventArgs=LOOKUP&Txt_Quick_Find=NOBODY&Txt_ZNUSERTM_LOGON_ID=ALICE");
            Assert.Contains(Field("LOGON_ID", "ALICE"), html);
            Assert.DoesNotContain("class=\"message\"", html);
            Assert.Contains("<input type=\"hidden\" name=\"ZZP_UID02603D.column\" value=\"\">", html);
        }

        [Fact]
        public void Pickup_ShowsTheUserOfTheRow()
        {
            // ZZEventOpts is URL-encoded because Base64 text can contain +, / and =, which would
            // otherwise be altered in a query string.
            Assert.Contains(Field("USER_NAME01", "Bob Lim"), Page(ADMIN + "&ZZEventArgs=PICKUP&ZZEventOpts=" + HttpUtility.UrlEncode(ZZGeneral.Base64Encoder("LOGON_ID=BOB"))));
        }

        [Fact]
        public void Default_FillsTheDefaults_AndOpensTheFormForAdding()
        {
            // DEFAULT in ADDNEW status is expected to replace the posted C02 with the default
            // company C01 and to keep the posted ALICE in an editable LOGON_ID, with no readonly.
            string html = Page(ADMIN + "&ZZEventArgs=DEFAULT&ZZEventStatus=ADDNEW&Txt_ZNUSERTM_LOGON_ID=ALICE&Txt_ZNUSERTM_COMP_CODE=C02");
            Assert.Contains(Field("COMP_CODE", "C01") + " maxlength=\"8\" list=", html);
            // The role field offers the roles as a datalist, beginning with ADMIN and AUDIT.
            Assert.Contains("<datalist id=\"Txt_ZNUSERTM_ROLE_CODE_list\"><option value=\"ADMIN\"><option value=\"AUDIT\">", html);
            Assert.Contains(Field("LOGON_ID", "ALICE") + " maxlength=\"10\">", html);
            Assert.Contains("name=\"ZZVIEW_STATUS_CODE\" value=\"ADDNEW\"", html);
        }

        [Fact]
        public void AddNew_WithoutRole_OrFailingInTheDatabase_ShowsTheMessage_AndStaysAdding()
        {
            // Posted without ROLE_CODE, the page shows the message, stays in ADDNEW and stores
            // nothing.
            string html = Page(ADMIN.Replace("=VIEW", "=ADDNEW") + "&ZZEventArgs=ADDNEW&ZZEventStatus=VIEW&Txt_ZNUSERTM_LOGON_ID=DAVE");
            Assert.Contains("ROLE_CODE: must be filled in", html);
            Assert.Contains("name=\"ZZVIEW_STATUS_CODE\" value=\"ADDNEW\"", html);
            Assert.False(Stored("DAVE").Verified);

            // A CHECK constraint makes the database refuse DAVE even with a valid role. The page
            // is then expected to show the panel name with the database's error code and to stay
            // in ADDNEW.
            Sql("ALTER TABLE ZNUSERTM ADD CONSTRAINT NO_DAVE CHECK (LOGON_ID <> 'DAVE')");
            try
            {
                html = Page(ADMIN.Replace("=VIEW", "=ADDNEW") + "&ZZEventArgs=ADDNEW&ZZEventStatus=VIEW&Txt_ZNUSERTM_LOGON_ID=DAVE&Txt_ZNUSERTM_ROLE_CODE=CLERK");
                Assert.Contains("UID02603D: 23514", html);
                Assert.Contains("name=\"ZZVIEW_STATUS_CODE\" value=\"ADDNEW\"", html);
            }
            finally
            {
                // The constraint is dropped in finally, so a failed assertion still leaves the
                // shared table accepting DAVE for later tests.
                Sql("ALTER TABLE ZNUSERTM DROP CONSTRAINT NO_DAVE");
            }
        }

        [Fact]
        public void AddNew_EditAndUpdate_ThenDelete_AreSavedInTheDatabase()
        {
            // Every request repeats the full user, as a browser would post the form again.
            string ustr_user = "&Txt_ZNUSERTM_LOGON_ID=DAVE&Txt_ZNUSERTM_USER_NAME01=Dave&Txt_ZNUSERTM_ROLE_CODE=CLERK&Txt_ZNUSERTM_ACTIVE_BIT=True";
            // Adding DAVE succeeds with no message, the status returns to VIEW, and ACTIVE_BIT
            // posted as True is stored as true.
            string html = Page(ADMIN.Replace("=VIEW", "=ADDNEW") + "&ZZEventArgs=ADDNEW&ZZEventStatus=VIEW" + ustr_user);
            Assert.DoesNotContain("class=\"message\"", html);
            Assert.Contains("name=\"ZZVIEW_STATUS_CODE\" value=\"VIEW\"", html);
            Assert.True(Stored("DAVE").ACTIVE_BIT);

            // EDIT in UPDATE status opens the form with ROLE_CODE read-only and ALIAS_NAME
            // editable.
            html = Page(ADMIN + "&ZZEventArgs=EDIT&ZZEventStatus=UPDATE" + ustr_user);
            Assert.Contains(Field("ROLE_CODE", "CLERK") + " maxlength=\"8\" readonly>", html);
            Assert.Contains(Field("ALIAS_NAME", "") + " maxlength=\"10\">", html);

            // The update changes ALIAS_NAME to D and stamps ADMIN as the changing user.
            Page(ADMIN.Replace("=VIEW", "=UPDATE") + "&ZZEventArgs=UPDATE&ZZEventStatus=VIEW" + ustr_user + "&Txt_ZNUSERTM_ALIAS_NAME=D");
            Assert.Equal("D", Stored("DAVE").ALIAS_NAME);
            Assert.Equal("ADMIN", Stored("DAVE").ZCHG_USER);

            // Deleting removes DAVE again, and the page is expected to move on to GUEST, the next
            // visible user.
            html = Page(ADMIN + "&ZZEventArgs=DELETE&ZZEventStatus=VIEW" + ustr_user);
            Assert.False(Stored("DAVE").Verified);
            Assert.Contains(Field("LOGON_ID", "GUEST"), html);
        }

        [Fact]
        public void RoleFilter_KeepsTheFieldsAndTheGridToTheRole_FromRequestToRequest()
        {
            // The ZZP_UID02603A.XROLE_CODE parameter limits the fields and the grid to CLERK
            // users, so the page opens on ALICE and shows no ADMIN cell. It is also written back
            // as a hidden field for the next request.
            string html = Page(ADMIN + "&ZZP_UID02603A.XROLE_CODE=CLERK");
            Assert.Contains(Field("LOGON_ID", "ALICE"), html);
            Assert.DoesNotContain("<td>ADMIN</td>", html);
            Assert.Contains("<input type=\"hidden\" name=\"ZZP_UID02603A.XROLE_CODE\" value=\"CLERK\">", html);
        }

        [Fact]
        public void AUserWithoutRights_IsRefused_AndSeesNoUsers()
        {
            // LB-GUEST has no rights: the refusal is shown without grid rows or the security
            // block, and a DELETE is refused with its own message.
            string html = Page("ZZLiveBlock=LB-GUEST");
            Assert.Contains("UID02603D: You have no right to open this panel", html);
            Assert.DoesNotContain("<td>ALICE</td>", html);
            Assert.DoesNotContain("Security Code 1", html);
            Assert.Contains("You have no right to delete", Page("ZZLiveBlock=LB-GUEST&ZZEventArgs=DELETE&Txt_ZNUSERTM_LOGON_ID=ALICE"));
        }
    }
}
