-- The ODIN profile database: back-office products, financial years and Diet sessions.
CREATE TABLE tblBackOfficeProduct (iOrder INTEGER PRIMARY KEY, sProductName TEXT NOT NULL, sProductValue TEXT NOT NULL);
CREATE TABLE tblFinancialYear (sFinYr TEXT PRIMARY KEY);
CREATE TABLE tblDietSession (sUserId TEXT NOT NULL, sGroupId TEXT NOT NULL, iSessionNo INTEGER NOT NULL, sSessionId TEXT NOT NULL, PRIMARY KEY (sUserId, sGroupId, iSessionNo));

INSERT INTO tblBackOfficeProduct VALUES (1, 'Equity', 'EQ'), (2, 'Derivatives', 'FO'), (3, 'Currency', 'CD');
INSERT INTO tblFinancialYear VALUES ('2025-2026'), ('2026-2027');
INSERT INTO tblDietSession VALUES ('U1', 'G1', 0, 'DS-U1-G1-A'), ('U1', 'G1', 1, 'DS-U1-G1-B'), ('U2', 'G1', 0, 'DS-U2-G1-A');
