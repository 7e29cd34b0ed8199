/*
 * Holds the state for verifying serial numbers within one serial group: in-memory tables for the
 * group list, the serial just scanned and a serial table, each with a DataView over it for
 * binding. The expected order is getSerialG to fill the group list, assignIdSerialG to fix the
 * chosen group's id, then AddSerial for each log number scanned. AddSerial reads the serialverify
 * row, keeps its id and previous count date in fields, then calls updateSerialCountDate, which
 * marks the record counted, stamps the serial record and writes an audit row from those fields.
 * All queries use the DataPath connection string from the application settings.
 */
namespace norvalor
{
    using System;
    using System.Data;
    using System.Data.OleDb;
    using System.Configuration;
    using System.Web;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;

    public class SerialVerify
    {
        /// <summary>
        /// Id of the group picked through assignIdSerialG; 0 until then, so AddSerial run earlier
        /// searches group 0.
        /// </summary>
        private int idSerialG;
        /// <summary>
        /// Id of the serial last found by AddSerial; updateSerialCountDate uses it for the
        /// serialverify update and the audit row.
        /// </summary>
        private int idSerial;
        /// <summary>
        /// Count date the serial had before the current scan, or DateTime.MinValue when it had
        /// none.
        /// </summary>
        private DateTime lastCntDate;
        private DataTable serialG;
        private DataView serialGView;
        private DataTable serialV;
        private DataView serialVView;
        private DataTable serial;
        private DataView serialView;

        //properties
        public int IdSerialG { get { return idSerialG; } }
        /// <summary>
        /// Read-only accessors; callers still get the live tables and views and can change their
        /// rows.
        /// </summary>
        public int IdSerial { get { return idSerial; } }
        public DateTime LastCntDate { get { return lastCntDate; } }
        public DataTable SerialG { get { return serialG; } }
        public DataView SerialGView { get { return serialGView; } }
        public DataTable SerialV { get { return serialV; } }
        public DataView SerialVView { get { return serialVView; } }
        public DataTable Serial { get { return serial; } }
        public DataView SerialView { get { return serialView; } }

        //constructor
        public SerialVerify()
        {
            // Builds the three table schemas once. Columns added without a type hold strings; only
            // the listed ones are Int32, Boolean, Decimal or DateTime, so values copied into those
            // must convert to that type.
            idSerialG = 0;

            serialG = new DataTable();
            serialG.Columns.Add("id_serialg", System.Type.GetType("System.Int32"));
            serialG.Columns.Add("desc");
            // Each view is created over its table and reflects later row changes without being
            // rebuilt.
            serialGView = new DataView(serialG);

            serialV = new DataTable();
                serialV.Columns.Add("id_serialv");
                serialV.Columns.Add("id_serialg");
                serialV.Columns.Add("id_serial");
                serialV.Columns.Add("countflag", System.Type.GetType("System.Boolean"));
                serialV.Columns.Add("logno");
                serialV.Columns.Add("serial");
                serialV.Columns.Add("ntn");
                serialV.Columns.Add("itemcode");
                serialV.Columns.Add("desc1");
                serialV.Columns.Add("desc2");
                serialV.Columns.Add("style");
                serialV.Columns.Add("caliber");
                serialV.Columns.Add("action");
                serialV.Columns.Add("barrel");
                serialV.Columns.Add("choke");
                serialV.Columns.Add("vendor");
                serialV.Columns.Add("vnname");
                serialV.Columns.Add("vnaddress1");
                serialV.Columns.Add("vnaddress2");
                serialV.Columns.Add("vncity");
                serialV.Columns.Add("vnstate");
                serialV.Columns.Add("vnzip");
                serialV.Columns.Add("recvinvc");
                serialV.Columns.Add("recvdate");
                serialV.Columns.Add("mailno");
                serialV.Columns.Add("fname");
                serialV.Columns.Add("lname");
                serialV.Columns.Add("address1");
                serialV.Columns.Add("address2");
                serialV.Columns.Add("city");
                serialV.Columns.Add("state");
                serialV.Columns.Add("zip");
                serialV.Columns.Add("phone");
                serialV.Columns.Add("comment");
                serialV.Columns.Add("cost", System.Type.GetType("System.Decimal"));
                serialV.Columns.Add("retail", System.Type.GetType("System.Decimal"));
                serialV.Columns.Add("datesold");
                serialV.Columns.Add("datetrnsfr");
                serialV.Columns.Add("status");
                serialV.Columns.Add("comittedsw", System.Type.GetType("System.Boolean"));
                serialV.Columns.Add("soldsw", System.Type.GetType("System.Boolean"));
                serialV.Columns.Add("labelsw", System.Type.GetType("System.Boolean"));
                serialV.Columns.Add("returnsw", System.Type.GetType("System.Boolean"));
                serialV.Columns.Add("rentcount", System.Type.GetType("System.Decimal"));
                serialV.Columns.Add("rentamt", System.Type.GetType("System.Decimal"));
                serialV.Columns.Add("rtrndate");
                serialV.Columns.Add("rtrntime");
                serialV.Columns.Add("cntdate");
            serialVView = new DataView(serialV);

            serial = new DataTable();
                serial.Columns.Add("id_serial");
                serial.Columns.Add("id_serialg");
                serial.Columns.Add("id_item");
                serial.Columns.Add("id_vend");
                serial.Columns.Add("id_mail");
                serial.Columns.Add("logno");
                serial.Columns.Add("serial");
                serial.Columns.Add("ntn");
                serial.Columns.Add("itemcode");
                serial.Columns.Add("desc1");
                serial.Columns.Add("desc2");
                serial.Columns.Add("serialtype");
                serial.Columns.Add("caliber");
                serial.Columns.Add("action");
                serial.Columns.Add("barrel");
                serial.Columns.Add("choke");
                serial.Columns.Add("vendor");
                serial.Columns.Add("vnname");
                serial.Columns.Add("vnaddress1");
                serial.Columns.Add("vnaddress2");
                serial.Columns.Add("vncity");
                serial.Columns.Add("vnstate");
                serial.Columns.Add("vnzip");
                serial.Columns.Add("vnffl");
                serial.Columns.Add("recvinvc");
                serial.Columns.Add("recvdate");
                serial.Columns.Add("mailno");
                serial.Columns.Add("fname");
                serial.Columns.Add("lname");
                serial.Columns.Add("address1");
                serial.Columns.Add("address2");
                serial.Columns.Add("city");
                serial.Columns.Add("state");
                serial.Columns.Add("zip");
                serial.Columns.Add("phone");
                serial.Columns.Add("ssno");
                serial.Columns.Add("birthdate");
                serial.Columns.Add("ffl");
                serial.Columns.Add("cost", System.Type.GetType("System.Decimal"));
                serial.Columns.Add("retail", System.Type.GetType("System.Decimal"));
                serial.Columns.Add("datesold");
                serial.Columns.Add("datetrnsfr");
                serial.Columns.Add("status");
                serial.Columns.Add("comittedsw", System.Type.GetType("System.Boolean"));
                serial.Columns.Add("soldsw", System.Type.GetType("System.Boolean"));
                serial.Columns.Add("labelsw", System.Type.GetType("System.Boolean"));
                serial.Columns.Add("returnsw", System.Type.GetType("System.Boolean"));
                serial.Columns.Add("rentcount", System.Type.GetType("System.Decimal"));
                serial.Columns.Add("rentamt", System.Type.GetType("System.Decimal"));
                serial.Columns.Add("returntime", System.Type.GetType("System.DateTime"));
                serial.Columns.Add("cntdate");
                serial.Columns.Add("serludfc1");
                serial.Columns.Add("serludfc2");
                serial.Columns.Add("serludfc3");
                serial.Columns.Add("serludfc4");
                serial.Columns.Add("serludfc5");
                serial.Columns.Add("serludfd1");
                serial.Columns.Add("serludfd2");
            serialView = new DataView(serial);
        }

        public void clearSerialG()
        {
            serialG.Clear();
        }
        public string getSerialG()
        {
            OleDbConnection thisConnection = new OleDbConnection();
            thisConnection.ConnectionString = ConfigurationSettings.AppSettings["DataPath"];

            OleDbDataAdapter sadapter;
            DataSet serialGds;

            // Groups come back sorted by description. Rows are appended to serialG without
            // clearing it first, so an empty list is only guaranteed after clearSerialG.
            sadapter = new OleDbDataAdapter("select id_serialg, desc from serialgroup order by 2", thisConnection);
            serialGds = new DataSet();
            sadapter.Fill(serialGds, "SerialG");

            // The table is filled as "SerialG" and read as "serialG"; the lookup still succeeds
            // because DataSet table names fall back to a case-insensitive match. With no groups
            // serialG keeps whatever it held and the message says so.
            if (serialGds.Tables["serialG"].Rows.Count < 1)
                return "No Groups Found";

            for (int i = 0; i < serialGds.Tables["serialG"].Rows.Count; i++)
            {
                DataRowView serialGView = serialGds.Tables["SerialG"].DefaultView[i];
                DataRow serialGRow = serialG.NewRow();
                serialGRow["id_serialg"] = serialGView["id_serialg"];
                serialGRow["desc"] = serialGView["desc"];
                serialG.Rows.Add(serialGRow);
            }

            return "Please select a group to verify.";
        }

        public void assignIdSerialG(int serialGroupRow)
        {
            // The group list is reloaded and indexed by the chosen row position. When serialG
            // already held the list, the reload appends a second copy after it, so indexes within
            // the first copy still point at the same groups. An index past the end throws
            // IndexOutOfRangeException.
            getSerialG();
            DataRow thisRow = serialG.Rows[serialGroupRow];
            idSerialG = Convert.ToInt32(thisRow["id_serialg"].ToString());
            // The list is emptied afterwards, so it must be loaded again before another selection.
            clearSerialG();
        }

        public string AddSerial(int logNo)
        {
            string lcReturn = "";
            // Cleared first, so serialV holds at most the one serial from this call, and an
            // unknown log number leaves it empty.
            serialV.Clear();

            OleDbConnection thisConnection = new OleDbConnection();
            thisConnection.ConnectionString = ConfigurationSettings.AppSettings["DataPath"];
            OleDbDataAdapter sadapter;
            DataSet serialds;

            // The log number must exist in the current group; a match in another group is reported
            // as missing.
            sadapter = new OleDbDataAdapter("select * from serialverify where logno = " + logNo + " and id_serialg = " + idSerialG, thisConnection);
            serialds = new DataSet();
            sadapter.Fill(serialds, "SerialV");

            // Only the first matching row is used. The not-found message is returned without
            // touching the database.
            if (serialds.Tables["serialV"].Rows.Count < 1)
                return "ERROR: Log Number " + logNo.ToString() + " does not exist in this serial group.";

            DataRowView serialView = serialds.Tables["SerialV"].DefaultView[0];

            // add the serial to the serial view for display
            DataRow serialRow = serialV.NewRow();
            // Only the id, log number, serial, item code and descriptions are copied; the other
            // serialV columns stay null.
            serialRow["id_serial"] = serialView["id_serial"].ToString();
            serialRow["logno"] = serialView["logno"].ToString();
            serialRow["serial"] = serialView["serial"].ToString();
            serialRow["itemcode"] = serialView["itemcode"].ToString();
            serialRow["desc1"] = serialView["desc1"].ToString();
            serialRow["desc2"] = serialView["desc2"].ToString();

            idSerial = Convert.ToInt32(serialView["id_serial"].ToString());
            // Read before the update, so it holds the previous count date for the message and the
            // audit prevvalue. An empty cntdate, never counted, gives DateTime.MinValue.
            lastCntDate = serialView["cntdate"].ToString().Length == 0 ? DateTime.MinValue : Convert.ToDateTime(serialView["cntdate"].ToString());

            serialV.Rows.Add(serialRow);

            // The database is updated before the countflag and soldsw checks, but those checks
            // read the row fetched above, so a serial counted for the first time is not reported
            // as already counted.
            updateSerialCountDate(logNo);

            // Equals(true) is false for a DBNull or false flag, so a missing value counts as not
            // counted or not sold.
            if (serialView["countflag"].Equals(true))
                lcReturn = "Log # " + logNo.ToString() + " has already been counted on " + lastCntDate.ToShortDateString();

            // Messages combine: a serial both counted and sold gives "Log # 12 has already been
            // counted on <date> and is marked sold", one only sold gives "Log # 12 is marked
            // sold". An empty return means the count went through with no warning.
            if (serialView["soldsw"].Equals(true))
                if (lcReturn.Length == 0)
                    lcReturn = "Log # " + logNo.ToString() + " is marked sold";
                else
                    lcReturn += " and is marked sold";

            return lcReturn;
        }


        public void updateSerialCountDate(int logNo)
        {
            string lcUpdateSQL = "";

            // Needs a row in serialV, which AddSerial adds just before calling; with an empty
            // table Rows[0] throws before any database change.
            DataRow serialRow = serialV.Rows[0];

            OleDbConnection thisConnection = new OleDbConnection();
            thisConnection.ConnectionString = ConfigurationSettings.AppSettings["DataPath"];

            // update the verify file
            lcUpdateSQL = "update serialverify set cntdate = date(), countflag = .T. where !deleted() and id_serial = " + idSerial;
            OleDbCommand sCommand1 = new OleDbCommand(lcUpdateSQL, thisConnection);
            // The three statements share one connection, opened after the first command is built
            // and closed in finally. They run in order without a transaction, so if a later one
            // fails the earlier ones stay applied.
            thisConnection.Open();
            try
            {
            sCommand1.ExecuteNonQuery();

            // update the serial file
            lcUpdateSQL = "update serial set cntdate = date() where logno = " + logNo + " and id_serialg = " + idSerialG;
            sCommand1 = new OleDbCommand(lcUpdateSQL, thisConnection);
            sCommand1.ExecuteNonQuery();

            // add this change to the audit file
            lcUpdateSQL = "INSERT INTO auditserial (id_serial, DATETIME, USER, FIELD, fieldcap, fieldtype, prevvalue, newvalue) " +
                "VALUES (" + idSerial + ", DATETIME(), 'LantaLor', 'CNTDATE', 'Counted Date', 'C', '" + (lastCntDate == DateTime.MinValue ? "" : lastCntDate.ToShortDateString()) +
                "', dtoc(date()))";

            sCommand1 = new OleDbCommand(lcUpdateSQL, thisConnection);
            sCommand1.ExecuteNonQuery();
            }
            finally
            {
            thisConnection.Close();
            }


            return;
        }


    }
}
