/*
 * Looks up a scanned item code in the database and keeps the result as a single row in an
 * in-memory item table. CheckItem and GetItem both confirm the code through IsItemInItemCode and
 * read the matching item. They then take pack size and cost from the first xref row for the given
 * vendor, falling back to defaults. CheckItem also reads the received quantity for the receiving
 * header held in iAsnctlgid, and it builds the cRecvItemFields text from a caption list in a
 * second data source. Callers set iAsnctlgid before a lookup, since both methods copy it into the
 * row.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.OleDb;

/*
 * This class is used for retrieving item information via scanning.
 * This calss contains three tables for item information.
 *     1. recvItemFields    : could display recvItemFieldsView.
 *     2. item              : could display itemView.
 *     3. itemCode          : could display itemCodeView.
 */

namespace norvalor
{
    /// <summary>
    /// Each table is wrapped by a view created once in the constructor; the views stay bound to the
    /// same table objects, so clearing or adding rows shows through them.
    /// </summary>
    public class ItemInfo
    {
        //Tables
        private DataTable recvItemFields;
        private DataTable item;
        private DataTable itemCode;
        
        //Views
        private DataView recvItemFieldsView;
        private DataView itemView;
        private DataView itemCodeView;

        /// <summary>
        /// Receiving header id that is copied into each built row and used by CheckItem to find the
        /// received quantity; it stays 0 until a caller assigns it.
        /// </summary>
        public int iAsnctlgid = 0;

        //Getters.
        public DataTable RecvItemFields
        {
            get { return recvItemFields; }
        }
        public DataView RecvItemFieldsView
        {
            get { return recvItemFieldsView; }
        }
        public DataTable Item
        {
            get { return item; }
        }
        public DataView ItemView
        {
            get { return itemView; }
        }
        public DataTable ItemCode
        {
            get { return itemCode; }
        }
        public DataView ItemCodeView
        {
            get { return itemCodeView; }
        }

        //Strings where we concantenate things.
        internal string cRecvItemFields = "";

        public ItemInfo()
        {
            //Create the item table.
            item = new DataTable();
            // Columns added without a type hold strings; the seven typed below hold Decimal, so
            // values assigned to them as text are converted by the column.
            item.Columns.Add("id_asnctlg");
            item.Columns.Add("id_asndtl");
            item.Columns.Add("id_item");
            item.Columns.Add("id_serialg");
            item.Columns.Add("id_xref");
            item.Columns.Add("xref");
            item.Columns.Add("itemcode");
            item.Columns.Add("desc1");
            item.Columns.Add("desc2");
            item.Columns.Add("style");
            item.Columns.Add("recvqty", System.Type.GetType("System.Decimal"));
            item.Columns.Add("unitpkg", System.Type.GetType("System.Decimal"));
            item.Columns.Add("pkgqty", System.Type.GetType("System.Decimal"));
            item.Columns.Add("cost", System.Type.GetType("System.Decimal"));
            item.Columns.Add("qoh", System.Type.GetType("System.Decimal"));
            item.Columns.Add("commitqty", System.Type.GetType("System.Decimal"));
            item.Columns.Add("onordqty", System.Type.GetType("System.Decimal"));
            item.Columns.Add("season");
            item.Columns.Add("mfg");
            item.Columns.Add("size");
            item.Columns.Add("color");
            item.Columns.Add("other");
            item.Columns.Add("class");
            itemView = new DataView(item);
            
            //Create the item code table.
            itemCode = new DataTable();
            itemCode.Columns.Add("id_item");
            itemCode.Columns.Add("itemcode");
            itemCodeView = new DataView(itemCode);
            
            //Create the RecvItemFields table.
            recvItemFields = new DataTable();
            recvItemFields.Columns.Add("caption");
            recvItemFields.Columns.Add("field");
            recvItemFieldsView = new DataView(recvItemFields);
        }
        public void clearTables()
        {
            // Only the item table is emptied; itemCode and recvItemFields keep whatever rows they
            // hold.
            item.Clear();
        }
        public string CheckItem( string itemCode, string vendor )
        {
            clearTables();

            //Initialize a Connection and a DataAdapter.        
            OleDbConnection oleDbConnection = new OleDbConnection();
            // Fill opens and closes this connection itself, so the method makes no explicit Open
            // or Close call.
            oleDbConnection.ConnectionString = System.Configuration.ConfigurationSettings.AppSettings["DataPath"];
            // The left join keeps items that have no season; nvl then puts thirty spaces in season
            // instead of null.
            OleDbDataAdapter aItem = new OleDbDataAdapter
                ( "select i.id_item, i.id_serialg, i.id_xref, i.xref, i.itemcode, i.vendor, i.desc1, i.desc2, i.style, i.qoh, i.commitqty, i.onordqty, i.mfg, i.size, i.color, i.other, i.class, nvl(s.desc,space(30)) as season " +
                "from item i left join season s on i.id_season = s.id_season where id_item in ( select id_item from itemcode where alltrim( upper( itemcode ) ) == ? )", oleDbConnection );
            // OleDb binds ? markers by position, not by the name given here. The code is
            // uppercased but not trimmed, while the stored code is both, so padding around the
            // scanned value prevents a match.
            aItem.SelectCommand.Parameters.AddWithValue( "itemcode", itemCode.ToUpper() );

            //Lets make sure that the item code exist.
            bool theCode = IsItemInItemCode( itemCode );
            // The existence check runs as a separate query before the item fill, so an unknown
            // code returns the message before any item data is read.
            if ( theCode.Equals( false ) )
            {
                // HtmlEncode turns characters such as < into entities, so the returned message can
                // be placed into page markup as text.
                return "ERROR: ItemCode " + System.Web.HttpUtility.HtmlEncode(itemCode) + " does not exist in the system.";
            }

            //Fill the Item Table
            DataSet dsItem = new DataSet();
            aItem.Fill( dsItem, "item" );
            // If several items share the code, only the first row of the view is used.
            DataRowView rwItem = dsItem.Tables["item"].DefaultView[0];

            //Lets fill the xref info
            string itemXref;
            // The item id from the first query is placed in the text, while the vendor is bound as
            // a parameter and compared trimmed and uppercased on both sides.
            itemXref = "select unitpkg, pkgqty, lcost, xref, id_xref from xref where id_item == " + rwItem["id_item"].ToString() + " and alltrim(upper(vendor)) == alltrim(upper(?))";
            OleDbDataAdapter aXref = new OleDbDataAdapter( itemXref, oleDbConnection );
            // A null vendor is sent as an empty string, which matches only xref rows whose trimmed
            // vendor is empty.
            aXref.SelectCommand.Parameters.AddWithValue( "vendor", vendor ?? "" );
            DataSet dsXref = new DataSet();
            aXref.Fill( dsXref, "xref" );
            DataRowView rwXref = null;
            // rwXref stays null when the vendor has no xref row, and the same count is tested
            // again before it is read.
            if( dsXref.Tables["xref"].Rows.Count != 0 )
            {
                rwXref = dsXref.Tables["xref"].DefaultView[0];
            }


            string sql;
            // Rows flagged deleted are skipped, and only the receiving header in iAsnctlgid is
            // searched; with the default 0, only rows whose id_asnctlg is 0 match.
            sql = "select recvqty from asndtl where !deleted() and id_asnctlg == " + iAsnctlgid.ToString() + " and id_item == " + rwItem["id_item"].ToString();
            OleDbDataAdapter aRecvQty = new OleDbDataAdapter( sql, oleDbConnection );
            DataSet dsRecvQty = new DataSet();
            aRecvQty.Fill( dsRecvQty, "recvQty" );
            DataRowView rwRecvQty = null;
            if( dsRecvQty.Tables["recvQty"].Rows.Count != 0 )
            {
                rwRecvQty = dsRecvQty.Tables["recvQty"].DefaultView[0];
            }

            
            DataRow newRow;

            //Lets load our internal Item Table.
            newRow = item.NewRow();
            // The row is created from item so that it has all of its columns, but it is attached
            // only by Rows.Add below.
            newRow["id_asnctlg"] = iAsnctlgid;
            newRow["id_item"] = rwItem["id_item"].ToString();
            newRow["id_serialg"] = rwItem["id_serialg"].ToString();
            newRow["itemcode"] = rwItem["itemcode"].ToString();
            newRow["desc1"] = rwItem["desc1"].ToString();
            newRow["desc2"] = rwItem["desc2"].ToString();
            newRow["style"] = rwItem["style"].ToString();
            newRow["season"] = rwItem["season"].ToString();
            newRow["mfg"] = rwItem["mfg"].ToString();
            newRow["size"] = rwItem["size"].ToString();
            newRow["color"] = rwItem["color"].ToString();
            newRow["other"] = rwItem["other"].ToString();
            newRow["class"] = rwItem["class"].ToString();
            if( dsXref.Tables["xref"].Rows.Count != 0 )
            {
                newRow["id_xref"] = rwXref["id_xref"].ToString();
                newRow["xref"] = rwXref["xref"].ToString();
                newRow["unitpkg"] = rwXref["unitpkg"].ToString();
                newRow["pkgqty"] = rwXref["pkgqty"].ToString();
                newRow["cost"] = rwXref["lcost"].ToString();
            }
            else
            {
                // Without a vendor xref, the row gets one unit per package, a package quantity of
                // one and zero cost, and id_xref and xref stay null.
                newRow["unitpkg"] = 1;
                newRow["pkgqty"] = 1;
                newRow["cost"] = 0;
            }
            newRow["qoh"] = Convert.ToDecimal( rwItem["qoh"].ToString() );
            newRow["onordqty"] = Convert.ToDecimal( rwItem["onordqty"].ToString() );
            newRow["commitqty"] = Convert.ToDecimal( rwItem["commitqty"].ToString() );

            // Only the first non-deleted asndtl row for this item is used; with none, the received
            // quantity is 0.
            if( dsRecvQty.Tables["recvQty"].Rows.Count != 0 )
            {
                newRow["recvqty"] = Convert.ToDecimal( rwRecvQty["recvqty"].ToString() );
            }
            else
            {
                newRow["recvqty"] = 0;
            }

            item.Rows.Add( newRow );


            //Lets load our recvItemFields table and also get our row [array]. 
            string myRecvItemFields = "";
            // Captions come from a second data source named by DataPath2 and are read through
            // their own connection.
            OleDbConnection oleDbConnectionRef = new OleDbConnection();
            oleDbConnectionRef.ConnectionString = System.Configuration.ConfigurationSettings.AppSettings["DataPath2"];
            // Only rows marked to be shown and not deleted are read, in rank order, and that order
            // fixes the order of lines in the output.
            OleDbDataAdapter aRecvItemFields = new OleDbDataAdapter
                ("select * from RecvItemFields where !deleted() and showfield order by rank", oleDbConnectionRef );
            DataSet dsRecvItemFields = new DataSet();
            aRecvItemFields.Fill( dsRecvItemFields, "RecvItemFields" );
            int i = 0;
            if (dsRecvItemFields.Tables["recvItemFields"].Rows.Count > 0)
            {
                for (i = 0; i < dsRecvItemFields.Tables["recvItemFields"].Rows.Count; i++)
                {
                    DataRowView rowRecvItemFields = dsRecvItemFields.Tables["RecvItemFields"].DefaultView[i];

                    //Concantenate our special string to output on the web page -- don't forget to clear this string.
                    myRecvItemFields = myRecvItemFields + rowRecvItemFields["caption"].ToString().Trim() + " ";
                    // Each field value names a column of newRow. For example, a caption row with
                    // caption Size and field size adds Size, a space, the item's size and a <br>
                    // break, such as "Size M<br>". A field that names no item column makes the row
                    // indexer throw.
                    myRecvItemFields = myRecvItemFields + newRow[rowRecvItemFields["field"].ToString().Trim()].ToString().Trim();
                    myRecvItemFields = myRecvItemFields + "<br>";
                }
            }
            //Make sure our member variable is updated.
            cRecvItemFields = myRecvItemFields;
            

            // An empty string signals success; callers read the item row and cRecvItemFields for
            // the result.
            return "";
        }
        /// <summary>
        /// Same lookup as CheckItem without season, receive quantity or captions. Returns an empty
        /// row, whose itemcode is null, when the code is unknown instead of an error text.
        /// </summary>
        public DataRow GetItem( string itemCode, string vendor )
        {
            clearTables();

            //Initialize a Connection and a DataAdapter.        
            OleDbConnection oleDbConnection = new OleDbConnection();
            oleDbConnection.ConnectionString = System.Configuration.ConfigurationSettings.AppSettings["DataPath"];
            OleDbDataAdapter aItem = new OleDbDataAdapter
            ("select id_item, id_serialg, id_xref, xref, itemcode, vendor, desc1, desc2, style, qoh, commitqty, onordqty from item where id_item in ( select id_item from itemcode where alltrim( upper( itemcode ) ) == ? )", oleDbConnection);
            // As in CheckItem, the code is matched uppercased and untrimmed against trimmed stored
            // codes.
            aItem.SelectCommand.Parameters.AddWithValue( "itemcode", itemCode.ToUpper() );

            //Lets make sure that the item code exist.
            bool theCode = IsItemInItemCode( itemCode );
            if (theCode.Equals(false))
            {
                // The empty row comes from NewRow and is not added to item, so the table stays
                // empty after an unknown code.
                return item.NewRow();
            }

            //Fill the Item Table
            DataSet dsItem = new DataSet();
            aItem.Fill(dsItem, "item");
            DataRowView rwItem = dsItem.Tables["item"].DefaultView[0];

            //Lets fill the xref info
            string itemXref;
            itemXref = "select unitpkg, pkgqty, lcost, xref, id_xref from xref where id_item == " + rwItem["id_item"].ToString() + " and alltrim(upper(vendor)) == alltrim(upper(?))";
            OleDbDataAdapter aXref = new OleDbDataAdapter( itemXref, oleDbConnection );
            aXref.SelectCommand.Parameters.AddWithValue( "vendor", vendor ?? "" );
            DataSet dsXref = new DataSet();
            aXref.Fill(dsXref, "xref");
            DataRowView rwXref = null;
            if( dsXref.Tables["xref"].Rows.Count != 0 )
            {
                rwXref = dsXref.Tables["xref"].DefaultView[0];
            }


            //Create a new row and fill it.
            DataRow newRow;
            newRow = item.NewRow();
            // Season, mfg, size, color, other, class and recvqty are left null here because this
            // query does not read them.
            newRow["id_asnctlg"] = iAsnctlgid;
            newRow["id_item"] = rwItem["id_item"].ToString();
            newRow["id_serialg"] = rwItem["id_serialg"].ToString();
            newRow["itemcode"] = rwItem["itemcode"].ToString();
            newRow["desc1"] = rwItem["desc1"].ToString();
            newRow["desc2"] = rwItem["desc2"].ToString();
            newRow["style"] = rwItem["style"].ToString();
            if( dsXref.Tables["xref"].Rows.Count != 0 )
            {
                newRow["id_xref"] = rwXref["id_xref"].ToString();
                newRow["xref"] = rwXref["xref"].ToString();
                newRow["unitpkg"] = rwXref["unitpkg"].ToString();
                newRow["pkgqty"] = rwXref["pkgqty"].ToString();
                newRow["cost"] = rwXref["lcost"].ToString();
            }
            else
            {
                newRow["unitpkg"] = 1;
                newRow["pkgqty"] = 1;
                newRow["cost"] = 0;
            }
            newRow["qoh"] = Convert.ToDecimal( rwItem["qoh"].ToString() );
            newRow["onordqty"] = Convert.ToDecimal( rwItem["onordqty"].ToString() );
            newRow["commitqty"] = Convert.ToDecimal( rwItem["commitqty"].ToString() );
            
            //Attach the row to our main Item Table.
            item.Rows.Add( newRow );

            // The returned row is the same object stored in item, so changes made by the caller
            // show in the table and through itemView.
            return newRow;
        }
        /// <summary>
        /// Answers whether any itemcode row matches the code, using the same uppercase comparison
        /// as the item queries.
        /// </summary>
        public bool IsItemInItemCode( string itemCode )
        {
            bool Yes = true;

            //Initialize a Connection and a DataAdapter.        
            OleDbConnection oleDbConnection = new OleDbConnection();
            oleDbConnection.ConnectionString = System.Configuration.ConfigurationSettings.AppSettings["DataPath"];
            OleDbDataAdapter aItem = new OleDbDataAdapter( "select id_item, itemcode from itemcode where alltrim( upper( itemcode ) ) == ?", oleDbConnection );
            aItem.SelectCommand.Parameters.AddWithValue( "itemcode", itemCode.ToUpper() );
            DataSet dsItem = new DataSet();
            aItem.Fill( dsItem, "itemCode" );
            // Zero rows gives false and one or more gives true, so duplicate codes still count as
            // present.
            if( dsItem.Tables["itemCode"].Rows.Count < 1 )
            {
                Yes = false;
            }

            return Yes;
        }
    }
}
