/*
 * Exercises the user panel's business model UID02603DM directly against the seeded database,
 * covering navigation, add, update, delete, rights and search. Each test builds its models through
 * Model, which gives every model the same writeable StreamContext, so all the reads and writes of
 * one test share one transaction that Dispose closes. Retrieve always asks as ADMIN, while Model
 * lets a test act as another logon such as GUEST. Codes flattens the returned Exceptions into one
 * string, so a whole outcome is checked in a single comparison. The assertions expect the users
 * ADMIN, ALICE, BOB, CAROL and GUEST, with CAROL out of ADMIN's sight.
 */
using System;

using Dot.StreamObject;
using Ixlelin.Entity;
using Ixlelin.Framework;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;
using Ixlelin.UserPanel;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ixlelin.Tests
{
    /// The business logic against the seeded database, each test in a transaction rolled back at its end
    public class UID02603DMTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance of the class for each test, so each test gets its own
        /// context; Writeable keeps the writes of its models pending in one transaction instead of
        /// storing them at once.
        /// </summary>
        private StreamContext _Trans = new StreamContext(ZZGeneral.DbName()) { Writeable = true };

        /// <summary>
        /// xUnit calls Dispose after each test, and the context is closed rather than committed.
        /// </summary>
        public void Dispose() { _Trans.Close(); }

        /// <summary>
        /// Initialize runs before the model is handed out. ZZLOGON_ID is the user whose rights and
        /// security codes the tests expect the model to apply, as the GUEST and ADMIN cases show.
        /// </summary>
        private UID02603DM Model(string logonId)
        {
            UID02603DM objModel = new UID02603DM { Trans = _Trans, ZZLOGON_ID = logonId };
            objModel.Initialize();
            return objModel;
        }

        /// <summary>
        /// code is the navigation event (FIRST, LAST, NEXT, PREV, or empty to read logonId itself),
        /// logonId is the current key and roleCode is an optional filter; for example,
        /// Retrieve("NEXT", "BOB") is expected to give GUEST.
        /// </summary>
        private UID02603DE Retrieve(string code, string logonId, string roleCode = "")
        {
            return Model("ADMIN").Retrieves(new XEventArgs { UDEF_CODE = code }, new UID02603DE { LOGON_ID = logonId, ROLE_CODE = roleCode });
        }

        /// <summary>
        /// Joins each exception as Name:Logistic, in list order and separated by commas, e.g.
        /// "COMP_CODE:DataNotFd,ROLE_CODE:DataNotFd"; an empty list gives an empty string.
        /// </summary>
        private static string Codes(UID02603DE entity)
        {
            return string.Join(",", entity.Exceptions.ConvertAll(ex => ex.Name + ":" + ex.Logistic));
        }

        /// <summary>
        /// USER_NAME01 is always "New User", which the update test reads back to prove the save.
        /// </summary>
        private UID02603DE NewUser(string logonId, string roleCode, string compCode)
        {
            return new UID02603DE { LOGON_ID = logonId, USER_NAME01 = "New User", ROLE_CODE = roleCode, COMP_CODE = compCode };
        }

        [Fact]
        public void Navigation_MovesInOrder_SkipsRowsOfOtherSecurityCodes_AndStopsAtTheEnds()
        {
            // The expected visible order is ADMIN, ALICE, BOB, GUEST. CAROL sorts between BOB and
            // GUEST but is out of ADMIN's sight, so NEXT from BOB lands on GUEST.
            Assert.Equal("ADMIN", Retrieve("FIRST", "").LOGON_ID);
            Assert.Equal("GUEST", Retrieve("LAST", "").LOGON_ID);
            Assert.Equal("ALICE", Retrieve("NEXT", "ADMIN").LOGON_ID);
            Assert.Equal("GUEST", Retrieve("NEXT", "BOB").LOGON_ID);
            Assert.Equal("ALICE", Retrieve("PREV", "BOB").LOGON_ID);
            // Reading a hidden user directly finds no row, so the entity comes back Unproven
            // instead of carrying CAROL's data.
            Assert.Equal("Unproven", Retrieve("", "CAROL").DATA_STATUS_CODE);
            // Moving past either end reports DataEOF or DataBOF against LOGON_ID.
            Assert.Equal("LOGON_ID:DataEOF", Codes(Retrieve("NEXT", "GUEST")));
            Assert.Equal("LOGON_ID:DataBOF", Codes(Retrieve("PREV", "ADMIN")));
            // A role that no user has leaves nothing to navigate, which is reported as DataBlank.
            Assert.Equal("LOGON_ID:DataBlank", Codes(Retrieve("LAST", "", "NOROLE")));
            // With the CLERK filter, PREV from GUEST gives BOB, the clerk before GUEST.
            Assert.Equal("BOB", Retrieve("PREV", "GUEST", "CLERK").LOGON_ID);
            Assert.False(ZZTrace.IXLELIN_DEBUG_LOG);
        }

        [Fact]
        public void Navigation_FollowsTheOrderSetting()
        {
            // The UPDATE runs through QueryRows on the test's own writeable context, so the models
            // below see the changed setting and it ends with the rest of the test. With
            // ZZOrderByAsc set to NO the order reverses: FIRST gives GUEST, and NEXT from GUEST
            // skips hidden CAROL to reach BOB.
            new QueryRows(_Trans) { CommandText = "UPDATE ZZSETTING SET SETTING_VALUE = 'NO' WHERE SETTING_CODE = 'ZZOrderByAsc'" }.Open();
            Assert.Equal("GUEST", Retrieve("FIRST", "").LOGON_ID);
            Assert.Equal("BOB", Retrieve("NEXT", "GUEST").LOGON_ID);
        }

        [Fact]
        public void AddNew_RefusesMissingUnknownOrHiddenMasters_AndExistingUsers()
        {
            // An empty role is reported as DataMiss, while the empty company is not reported at
            // all.
            Assert.Equal("ROLE_CODE:DataMiss", Codes(Model("ADMIN").AddNew(NewUser("DAVE", "", ""))));
            // Unknown masters give DataNotFd, with the company listed before the role.
            Assert.Equal("COMP_CODE:DataNotFd,ROLE_CODE:DataNotFd", Codes(Model("ADMIN").AddNew(NewUser("DAVE", "NOROLE", "NOCO"))));
            // AUDIT and C09 are expected to fail exactly like codes that do not exist.
            Assert.Equal("COMP_CODE:DataNotFd,ROLE_CODE:DataNotFd", Codes(Model("ADMIN").AddNew(NewUser("DAVE", "AUDIT", "C09"))));
            // A logon that is already stored gives DataExist even when its role and company pass.
            Assert.Equal("LOGON_ID:DataExist", Codes(Model("ADMIN").AddNew(NewUser("ALICE", "CLERK", "C01"))));
        }

        [Fact]
        public void AddNew_StoresTheUserWithItsAuditAndTheAddersSecurityCodes()
        {
            // The padded " DAVE " is expected to be stored under the key "DAVE", which the read
            // below uses.
            UID02603DE objResult = Model("ADMIN").AddNew(NewUser(" DAVE ", "CLERK", "C02"));
            Assert.Empty(objResult.Exceptions);
            Assert.Equal("Verified", objResult.DATA_STATUS_CODE);
            ZNUSERTMEntity objStored = new ZNUSERTMEntity { LOGON_ID = "DAVE" };
            _Trans.RetrieveEntity(objStored);
            Assert.True(objStored.Verified);
            Assert.Equal("New User", objStored.USER_NAME01);
            // The audit fields name the adding user and today's date, and the security code HQ and
            // right 50 are expected to come from ADMIN, the adder.
            Assert.Equal("ADMIN", objStored.ZADD_USER);
            Assert.Equal(DateTime.Today, objStored.ZADD_DATE.Date);
            Assert.Equal("HQ", objStored.ZSECURITY_CODE1);
            Assert.Equal(50, objStored.ZSECURITY_RIGHT);
        }

        [Fact]
        public void Update_ChangesAVisibleUser_AndRefusesUnknownOrHiddenOnes()
        {
            // A user hidden by security codes is refused with the same DataNotFd as one that does
            // not exist; an empty key gives DataMiss instead.
            Assert.Equal("LOGON_ID:DataNotFd", Codes(Model("ADMIN").Update(NewUser("NOBODY", "CLERK", ""))));
            Assert.Equal("LOGON_ID:DataNotFd", Codes(Model("ADMIN").Update(NewUser("CAROL", "CLERK", ""))));
            Assert.Equal("LOGON_ID:DataMiss", Codes(Model("ADMIN").Update(NewUser("", "CLERK", ""))));
            UID02603DE objResult = Model("ADMIN").Update(NewUser("ALICE", "ADMIN", "C02"));
            Assert.Empty(objResult.Exceptions);
            // The returned entity carries the changing user.
            Assert.Equal("ADMIN", objResult.UZCHG_USER);
            UID02603DE objStored = Retrieve("", "ALICE");
            Assert.Equal("New User", objStored.USER_NAME01);
            Assert.Equal("ADMIN", objStored.ROLE_CODE);
            // ADMIN's own alias still reads Admin, so the update changed only ALICE's row.
            Assert.Equal("Admin", Retrieve("", "ADMIN").ALIAS_NAME);
        }

        [Fact]
        public void Delete_RemovesAVisibleUser_AndRefusesUnknownOrHiddenOnes()
        {
            // Delete applies the same three refusals as Update: an empty key, an unknown user and
            // a hidden user.
            Assert.Equal("LOGON_ID:DataMiss", Codes(Model("ADMIN").Delete(new UID02603DE())));
            Assert.Equal("LOGON_ID:DataNotFd", Codes(Model("ADMIN").Delete(new UID02603DE { LOGON_ID = "NOBODY" })));
            Assert.Equal("LOGON_ID:DataNotFd", Codes(Model("ADMIN").Delete(new UID02603DE { LOGON_ID = "CAROL" })));
            Assert.Empty(Model("ADMIN").Delete(new UID02603DE { LOGON_ID = "BOB" }).Exceptions);
            // With BOB gone and CAROL hidden, NEXT from ALICE reaches GUEST.
            Assert.Equal("GUEST", Retrieve("NEXT", "ALICE").LOGON_ID);
        }

        [Fact]
        public void AUserWithoutRights_IsRefusedEveryJob()
        {
            // GUEST is expected to lack every right. Each job returns one exception named after
            // the panel, carrying the code of the right it lacks; reading and searching share
            // NotAccessRight.
            UID02603DM objModel = Model("GUEST");
            Assert.Equal("UID02603D:NotAccessRight", Codes(objModel.Retrieves(new XEventArgs { UDEF_CODE = "FIRST" }, new UID02603DE())));
            Assert.Equal("UID02603D:NotAccessRight", Codes(objModel.Search(new XEventArgs(), new UID02603DE())));
            Assert.Equal("UID02603D:NotAddnewRight", Codes(objModel.AddNew(NewUser("DAVE", "CLERK", ""))));
            Assert.Equal("UID02603D:NotUpdateRight", Codes(objModel.Update(NewUser("ALICE", "CLERK", ""))));
            Assert.Equal("UID02603D:NotDeleteRight", Codes(objModel.Delete(new UID02603DE { LOGON_ID = "ALICE" })));
        }

        [Fact]
        public void Search_ReturnsTheFilteredRows_WithAPkDataThatSpliterReadsBack()
        {
            // T1 and V1 pair a TABLE.COLUMN with the value searched for in it, and Top caps the
            // rows at 9, above the three expected.
            XEventArgs objArgs = new XEventArgs { Top = 9 };
            objArgs.Data["T1"] = "ZNUSERTM.ROLE_CODE";
            objArgs.Data["V1"] = "CLERK";
            Wxf objWxf = Model("ADMIN").Search(objArgs, new UID02603DE()).Wxf;
            // One grid row is expected per visible clerk, in LOGON_ID order, each row with 13
            // columns.
            Assert.Equal(new[] { "ALICE", "BOB", "GUEST" }, objWxf.Rows.ConvertAll(row => row["LOGON_ID"]));
            Assert.Equal(13, objWxf.Columns.Count);
            // PK_DATA of the second row holds BOB's key Base64 encoded, and Spliter decodes it and
            // splits it back into named values.
            Spliter objSpliter = new Spliter(objWxf.Rows[1]["PK_DATA"]) { DecodeBase64 = true };
            objSpliter.Split();
            Assert.Equal("BOB", objSpliter["LOGON_ID"]);
            // A query id that is not defined makes ZZSQLStatement throw instead of returning no
            // rows.
            Assert.Throws<LogisticException>(() => new ZZSQLStatement { Trans = _Trans }.Process("QID99999X"));
        }
    }
}
