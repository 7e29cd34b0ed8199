-- The Visual FoxPro tables that the code reads and writes, as SQLite tables for stubs/OleDb.cs.
-- Logical fields are BOOLEAN, dates DATE, money and quantities NUMERIC, ids INTEGER. The defaults are
-- the blank values FoxPro gives a field that an INSERT leaves out under SET NULL OFF; the empty date
-- is NULL. asnctlg and asndtl give the new ids themselves, in record order.
CREATE TABLE users (id INTEGER, username TEXT DEFAULT '', password TEXT DEFAULT '');
CREATE TABLE wrlessmenu (id_wrless INTEGER, name TEXT DEFAULT '', type TEXT DEFAULT '', value TEXT DEFAULT '', added DATE);
CREATE TABLE item (id_item INTEGER, itemcode TEXT DEFAULT '', desc1 TEXT DEFAULT '', desc2 TEXT DEFAULT '',
  style TEXT DEFAULT '', class TEXT DEFAULT '', size TEXT DEFAULT '', upc TEXT DEFAULT '', mfg TEXT DEFAULT '',
  color TEXT DEFAULT '', other TEXT DEFAULT '', price1 NUMERIC DEFAULT 0, disc1 NUMERIC DEFAULT 0,
  retail NUMERIC DEFAULT 0, qoh NUMERIC DEFAULT 0, onordqty NUMERIC DEFAULT 0, commitqty NUMERIC DEFAULT 0,
  taxcode TEXT DEFAULT '', labeltype TEXT DEFAULT '', vendor TEXT DEFAULT '', xref TEXT DEFAULT '',
  id_xref INTEGER DEFAULT 0, id_season INTEGER DEFAULT 0, id_serialg INTEGER DEFAULT 0,
  itemudfc1 TEXT DEFAULT '', itemudfc2 TEXT DEFAULT '', itemudfc3 TEXT DEFAULT '', itemudfc4 TEXT DEFAULT '',
  itemudfc5 TEXT DEFAULT '', itemudfd1 DATE, itemudfd2 DATE);
CREATE TABLE itemcode (id_item INTEGER DEFAULT 0, itemcode TEXT DEFAULT '');
CREATE TABLE season (id_season INTEGER, desc TEXT DEFAULT '');
CREATE TABLE count (id_count INTEGER, name TEXT DEFAULT '', filter TEXT DEFAULT '', postdiff BOOLEAN DEFAULT 0);
CREATE TABLE countdetail (id_cntdtl INTEGER, id_count INTEGER DEFAULT 0, id_item INTEGER DEFAULT 0,
  itemcode TEXT DEFAULT '', desc1 TEXT DEFAULT '', desc2 TEXT DEFAULT '', style TEXT DEFAULT '',
  class TEXT DEFAULT '', price1 NUMERIC DEFAULT 0, qoh NUMERIC DEFAULT 0, qohcount NUMERIC DEFAULT 0,
  countflag BOOLEAN DEFAULT 0);
CREATE TABLE vendor (id_vend INTEGER, vendor TEXT DEFAULT '', fname TEXT DEFAULT '', lname TEXT DEFAULT '');
CREATE TABLE xref (id_xref INTEGER, id_item INTEGER DEFAULT 0, vendor TEXT DEFAULT '', xref TEXT DEFAULT '',
  unitpkg NUMERIC DEFAULT 0, pkgqty NUMERIC DEFAULT 0, lcost NUMERIC DEFAULT 0);
CREATE TABLE asnctlg (id_asnctlg INTEGER PRIMARY KEY, id_vend INTEGER DEFAULT 0, vendor TEXT DEFAULT '',
  pono TEXT DEFAULT '', refno TEXT DEFAULT '', invoiceno TEXT DEFAULT '');
CREATE TABLE asndtl (id_asndtl INTEGER PRIMARY KEY, id_asnctlg INTEGER DEFAULT 0, id_item INTEGER DEFAULT 0,
  id_xref INTEGER DEFAULT 0, xref TEXT DEFAULT '', itemcode TEXT DEFAULT '', desc1 TEXT DEFAULT '',
  desc2 TEXT DEFAULT '', style TEXT DEFAULT '', recvqty NUMERIC DEFAULT 0, pkgqty NUMERIC DEFAULT 0,
  unitpkg NUMERIC DEFAULT 0, cost NUMERIC DEFAULT 0, fdate DATE, ldate DATE);
CREATE TABLE asnsrl (id_asndtl INTEGER DEFAULT 0, id_serial INTEGER DEFAULT 0, serial TEXT DEFAULT '',
  logno INTEGER DEFAULT 0);
CREATE TABLE serialgroup (id_serialg INTEGER, desc TEXT DEFAULT '');
CREATE TABLE serialverify (id_serialv INTEGER, id_serialg INTEGER DEFAULT 0, id_serial INTEGER DEFAULT 0,
  logno INTEGER DEFAULT 0, serial TEXT DEFAULT '', itemcode TEXT DEFAULT '', desc1 TEXT DEFAULT '',
  desc2 TEXT DEFAULT '', countflag BOOLEAN DEFAULT 0, soldsw BOOLEAN DEFAULT 0, cntdate DATE);
CREATE TABLE serial (id_serial INTEGER, id_serialg INTEGER DEFAULT 0, logno INTEGER DEFAULT 0, cntdate DATE);
CREATE TABLE auditserial (id_serial INTEGER DEFAULT 0, datetime DATETIME, user TEXT DEFAULT '',
  field TEXT DEFAULT '', fieldcap TEXT DEFAULT '', fieldtype TEXT DEFAULT '', prevvalue TEXT DEFAULT '',
  newvalue TEXT DEFAULT '');
CREATE TABLE RecvItemFields (caption TEXT DEFAULT '', field TEXT DEFAULT '', showfield BOOLEAN DEFAULT 0,
  rank INTEGER DEFAULT 0);
CREATE TABLE ItemChkFields (caption TEXT DEFAULT '', field TEXT DEFAULT '', showfield BOOLEAN DEFAULT 0,
  rank INTEGER DEFAULT 0);
