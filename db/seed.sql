-- Seed data of UID02603D. Live block LB-ADMIN: ADMIN holds every right, kept to security code HQ; LB-GUEST: GUEST holds none.
INSERT INTO ZNCOMPTM (COMP_CODE, COMP_NAME01, ZSECURITY_CODE1) VALUES ('C01', 'Ixlelin Head Office', 'HQ'), ('C02', 'Ixlelin Branch', 'HQ'), ('C09', 'Other Branch', 'BR');
INSERT INTO ZNROLETM (ROLE_CODE, ROLE_NAME01, ZSECURITY_CODE1) VALUES ('ADMIN', 'Administrator', 'HQ'), ('CLERK', 'Clerk', 'HQ'), ('AUDIT', 'Auditor', 'BR');
INSERT INTO ZNUSERTM (LOGON_ID, USER_NAME01, ALIAS_NAME, ACTIVE_FM, COMP_CODE, DEPT_CODE, ROLE_CODE, ACTIVE_BIT, ZADD_DATE, ZADD_USER, ZSECURITY_CODE1) VALUES
    ('ADMIN', 'Administrator', 'Admin', '2026-01-01', 'C01', 'IT', 'ADMIN', true, '2026-01-01', 'ADMIN', 'HQ'),
    ('ALICE', 'Alice Tan', 'Alice', '2026-01-01', 'C01', 'SALES', 'CLERK', true, '2026-01-01', 'ADMIN', 'HQ'),
    ('BOB', 'Bob Lim', 'Bob', '2026-02-01', 'C02', 'STORE', 'CLERK', true, '2026-01-01', 'ADMIN', 'HQ'),
    ('CAROL', 'Carol Ng', 'Carol', '2026-03-01', 'C09', 'AUDIT', 'AUDIT', true, '2026-01-01', 'ADMIN', 'BR'),
    ('GUEST', 'Guest User', 'Guest', '2026-01-01', 'C02', 'SALES', 'CLERK', false, '2026-01-01', 'ADMIN', 'HQ');
INSERT INTO ZZLIVEBLOCK VALUES ('LB-ADMIN', 'ADMIN', 'EN'), ('LB-GUEST', 'GUEST', 'EN');
INSERT INTO ZZDOCSAUTH VALUES ('UID02603D', 'ADMIN', 'ACCESS'), ('UID02603D', 'ADMIN', 'ADDNEW'), ('UID02603D', 'ADMIN', 'UPDATE'),
    ('UID02603D', 'ADMIN', 'DELETE'), ('UID02603D', 'ADMIN', 'SECURITY_CODE');
INSERT INTO ZZDATAAUTH (LOGON_ID, SECURITY_CODE1, SECURITY_RIGHT) VALUES ('ADMIN', 'HQ', 50);
INSERT INTO ZZSETTING VALUES ('ZZOrderByAsc', 'YES'), ('ZZLOOKUP_ANY_COLUMN', 'YES');
INSERT INTO ZZDEFAULT VALUES ('UID02603D', 'COMP_CODE', 'C01'), ('UID02603D', 'DEPT_CODE', 'SALES'), ('UID02603D', 'ACTIVE_FM', '2027-01-01'), ('UID02603D', 'ACTIVE_BIT', 'YES');
INSERT INTO ZZCAPTION VALUES
    ('UID02603D', 'lbl_LOGON_ID', 'Logon ID'), ('UID02603D', 'lbl_USER_NAME01', 'User Name'), ('UID02603D', 'lbl_ALIAS_NAME', 'Alias'),
    ('UID02603D', 'lbl_ACTIVE_FM', 'Active From'), ('UID02603D', 'lbl_ACTIVE_TO', 'Active To'), ('UID02603D', 'lbl_COMP_CODE', 'Company'),
    ('UID02603D', 'lbl_DEPT_CODE', 'Department'), ('UID02603D', 'lbl_LICGP_CODE', 'Licence Group'), ('UID02603D', 'lbl_ROLE_CODE', 'Role'),
    ('UID02603D', 'lbl_ACCESS_CODE1', 'Access Code 1'), ('UID02603D', 'lbl_ACCESS_CODE2', 'Access Code 2'), ('UID02603D', 'lbl_ACCESS_CODE3', 'Access Code 3'),
    ('UID02603D', 'lbl_ACCESS_CODE4', 'Access Code 4'), ('UID02603D', 'lbl_ACCESS_CODE5', 'Access Code 5'), ('UID02603D', 'lbl_ACCESS_CODE6', 'Access Code 6'),
    ('UID02603D', 'lbl_ACTIVE_BIT', 'Active'), ('UID02603D', 'lbl_ZZLOOKUP_ANY_COLUMN', 'Any Column'), ('UID02603D', 'lbl_UXDIR_CODE', 'Directory'),
    ('UID02603D', 'lbl_XUID_CODE', 'Panel'), ('UID02603D', 'lbl_USECURITY_CODE1', 'Security Code 1'), ('UID02603D', 'lbl_USECURITY_CODE2', 'Security Code 2'),
    ('UID02603D', 'lbl_USECURITY_CODE3', 'Security Code 3'), ('UID02603D', 'lbl_USECURITY_CODE4', 'Security Code 4'), ('UID02603D', 'lbl_USECURITY_CODE5', 'Security Code 5'),
    ('UID02603D', 'lbl_USECURITY_CODE6', 'Security Code 6'), ('UID02603D', 'lbl_USECURITY_RIGHT', 'Security Right'), ('UID02603D', 'lbl_USTAGE_CODE', 'Stage'),
    ('UID02603D', 'lbl_UZADD_DATE', 'Added On'), ('UID02603D', 'lbl_UZADD_USER', 'Added By'), ('UID02603D', 'lbl_UZCHG_DATE', 'Changed On'),
    ('UID02603D', 'lbl_UZCHG_USER', 'Changed By'), ('UID02603D', 'lbl_CDF_PHONE', 'Phone'), ('', 'lbl_Date_Column_Title', 'yyyy-mm-dd'),
    ('', 'DataMiss', 'must be filled in'), ('', 'DataNotFd', 'is not found'), ('', 'DataExist', 'exists already'), ('', 'DataEOF', 'The last user is reached'),
    ('', 'DataBOF', 'The first user is reached'), ('', 'DataBlank', 'There is no user'), ('', 'NotAccessRight', 'You have no right to open this panel'),
    ('', 'NotAddnewRight', 'You have no right to add'), ('', 'NotUpdateRight', 'You have no right to change'), ('', 'NotDeleteRight', 'You have no right to delete');
INSERT INTO ZZCDF VALUES ('UID02603D', 'PHONE', 'Phone', 'C', 20, 0, 'UPDATE', true, 'lbl_CDF_PHONE', 118000);
INSERT INTO ZZBTNS VALUES ('UREAD', 'FIRST', '', 'VIEW', 'First', 1), ('UREAD', 'PREV', '', 'VIEW', 'Previous', 2), ('UREAD', 'NEXT', '', 'VIEW', 'Next', 3),
    ('UREAD', 'LAST', '', 'VIEW', 'Last', 4), ('UREAD', 'DEFAULT', '', 'ADDNEW', 'New', 5), ('UREAD', 'ADDNEW', '', 'VIEW', 'Save New', 6),
    ('UREAD', 'EDIT', '', 'UPDATE', 'Edit', 7), ('UREAD', 'UPDATE', '', 'VIEW', 'Save Changes', 8), ('UREAD', 'DELETE', '', 'VIEW', 'Delete', 9),
    ('UREAD', 'CANCEL', '', 'VIEW', 'Cancel', 10);
