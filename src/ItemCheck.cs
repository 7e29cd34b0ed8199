/*
 * Looks up one item by its code, keeps it as the only row of an in-memory item table, and builds
 * an HTML list of caption/value lines from a configured field list. CheckItem first confirms the
 * code through IsItemInItemCode, then loads the item joined to its season, copies it into item,
 * and stores its label type in cLabelType and the built text in cItemChkFields. Item data comes
 * from the DataPath connection string and the field list from DataPath3.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Configuration;

namespace norvalor
{
	/// <summary>
	/// Summary description for ItemCheck.
	/// </summary>
	public class ItemCheck
	{
		private DataTable itemChkFields;
		public DataTable ItemChkFields
		{
			get
			{
				return itemChkFields;
			}
		}

		private DataView itemChkFieldsView;
		public DataView ItemChkFieldsView
		{
			get
			{
				return itemChkFieldsView;
			}
		}
		private DataTable item;
		public DataTable Item
		{
			get
			{
				return item;
			}
		}
		private DataView itemView;
		public DataView ItemView
		{
			get
			{
				return itemView;
			}
		}
		private DataTable itemCode;
		public DataTable ItemCode
		{
			get
			{
				return itemCode;
			}
		}
		private DataView itemCodeView;
		public DataView ItemCodeView
		{
			get
			{
				return itemCodeView;
			}
		}

		/// <summary>
		/// Set to the label type of the most recently found item; a failed lookup leaves it as it
		/// was.
		/// </summary>
		internal string cLabelType = "";
		/// <summary>
		/// Holds "caption value&lt;br&gt;" lines for the last found item, and is set to empty when
		/// the code is not found.
		/// </summary>
		internal string cItemChkFields = "";

		/// <summary>
		/// Columns added without a type are strings; price1, qoh, onordqty, commitqty and retail
		/// are decimals, so CheckItem must convert those values before storing them.
		/// </summary>
		public ItemCheck()
		{
			item = new DataTable();
			item.Columns.Add("id_item");
			item.Columns.Add("itemcode");
			item.Columns.Add("desc1");
			item.Columns.Add("desc2");
			item.Columns.Add("price1",System.Type.GetType("System.Decimal"));
			item.Columns.Add("qoh",System.Type.GetType("System.Decimal"));
			item.Columns.Add("onordqty",System.Type.GetType("System.Decimal"));
			item.Columns.Add("commitqty",System.Type.GetType("System.Decimal"));
			item.Columns.Add("size");
			item.Columns.Add("upc");
			item.Columns.Add("mfg");
			item.Columns.Add("color");
			item.Columns.Add("other");
			item.Columns.Add("class");
			item.Columns.Add("retail",System.Type.GetType("System.Decimal"));
			item.Columns.Add("style");
			item.Columns.Add("itemudfc1");
			item.Columns.Add("itemudfc2");
			item.Columns.Add("itemudfc3");
			item.Columns.Add("itemudfc4");
			item.Columns.Add("itemudfc5");
			item.Columns.Add("itemudfd1");
			item.Columns.Add("itemudfd2");
			item.Columns.Add("season");
			item.Columns.Add("xref");
			item.Columns.Add("vendor");
			item.Columns.Add("labeltype");
			itemView = new DataView(item);

			itemCode = new DataTable();
			itemCode.Columns.Add("id_item");
			itemCode.Columns.Add("itemcode");
			itemCodeView = new DataView(itemCode);

			itemChkFields = new DataTable();
			itemChkFields.Columns.Add("caption");
			itemChkFields.Columns.Add("field");
			itemChkFieldsView = new DataView(itemChkFields);
		}

		/// <summary>
		/// Only item is emptied; itemCode and itemChkFields keep their rows.
		/// </summary>
		public void clearTables()
		{
			item.Clear();
		}

		public string CheckItem(string itemCode)
		{
			// Clearing first means a failed lookup leaves item empty instead of still showing the
			// previous item.
			clearTables();
			OleDbConnection connection = new OleDbConnection();
			connection.ConnectionString = ConfigurationSettings.AppSettings["DataPath"];
			// Stored codes are trimmed and upper-cased in the query while the parameter is only
			// upper-cased. The two date fields come back as text padded to 10 characters, and
			// season falls back to 30 spaces when the left join finds no season row.
			OleDbDataAdapter aItem = new OleDbDataAdapter("select " +
				"a.id_item, " +
				"a.itemcode, " +
				"a.desc1, " +
				"a.desc2, " +
				"a.price1, " +
				"a.qoh, " +
				"a.onordqty, " +
				"a.commitqty, " +
				"a.size, " +
				"a.upc, " +
				"a.mfg, " +
				"a.color, " +
				"a.other, " +
				"a.class, " +
				"a.retail, " +
				"a.style, " +
				"a.itemudfc1, " +
				"a.itemudfc2, " +
				"a.itemudfc3, " +
				"a.itemudfc4, " +
				"a.itemudfc5, " +
				"padr(dtoc(a.itemudfd1),10) as itemudfd1, " +
				"padr(dtoc(a.itemudfd2),10) as itemudfd2, " +
				"nvl(b.desc, space(30)) as season, " +
				"a.xref, " +
				"a.vendor, " +
				"a.labeltype " + 
				"from item a " +
				"left join season b on a.id_season = b.id_season " +
				"where a.id_item in " +
				"( select id_item from itemcode where alltrim( upper( itemcode ) ) == ? )", connection);
			aItem.SelectCommand.Parameters.Add(new OleDbParameter("itemCode", itemCode.ToUpper()));
		
			// The existence check is a separate query run before Fill. On a miss, the code is
			// HTML-encoded into the error text because the text is shown on a page.
			if(IsItemInItemCode(itemCode).Equals(false))
			{
				cItemChkFields = "";
				return "ERROR: ItemCode " + System.Web.HttpUtility.HtmlEncode(itemCode) + " does not exist in the system.";
			}

			DataSet ds = new DataSet();
			aItem.Fill(ds, "item");

			// Only the first returned row is kept, even if the code leads to more than one item.
			DataRowView rowView = ds.Tables["item"].DefaultView[0];
			DataRow newRow = item.NewRow();
			newRow["id_item"] = rowView["id_item"].ToString();
			newRow["itemcode"] = rowView["itemcode"].ToString();
			newRow["desc1"] = rowView["desc1"].ToString();
			newRow["desc2"] = rowView["desc2"].ToString();
			// Decimal fields go through ToString and Convert.ToDecimal, so a value whose text is
			// not a number makes the conversion throw.
			newRow["price1"] = Convert.ToDecimal(rowView["price1"].ToString());
			newRow["qoh"] = Convert.ToDecimal(rowView["qoh"].ToString());
			newRow["onordqty"] = Convert.ToDecimal(rowView["onordqty"].ToString());
			newRow["commitqty"] = Convert.ToDecimal(rowView["commitqty"].ToString());
			newRow["size"] = rowView["size"].ToString();
			newRow["upc"] = rowView["upc"].ToString();
			newRow["mfg"] = rowView["mfg"].ToString();
			newRow["color"] = rowView["color"].ToString();
			newRow["other"] = rowView["other"].ToString();
			newRow["class"] = rowView["class"].ToString();
			newRow["retail"] = Convert.ToDecimal(rowView["retail"].ToString());
			newRow["style"] = rowView["style"].ToString();
			newRow["itemudfc1"] = rowView["itemudfc1"].ToString();
			newRow["itemudfc2"] = rowView["itemudfc2"].ToString();
			newRow["itemudfc3"] = rowView["itemudfc3"].ToString();
			newRow["itemudfc4"] = rowView["itemudfc4"].ToString();
			newRow["itemudfc5"] = rowView["itemudfc5"].ToString();
			newRow["itemudfd1"] = rowView["itemudfd1"].ToString();
			newRow["itemudfd2"] = rowView["itemudfd2"].ToString();
			newRow["season"] = rowView["season"].ToString();
			newRow["xref"] = rowView["xref"].ToString();
			newRow["vendor"] = rowView["vendor"].ToString();
			newRow["labeltype"] = rowView["labeltype"].ToString();
			item.Rows.Add(newRow);
			cLabelType = rowView["labeltype"].ToString();
			
			string message = "";
			OleDbConnection fieldsConnection = new OleDbConnection();
			fieldsConnection.ConnectionString = ConfigurationSettings.AppSettings["DataPath3"];
			// Reads rows that are not deleted and have showfield set, ordered by rank.
			OleDbDataAdapter aItemChkFields = new OleDbDataAdapter("select * from ItemChkFields where !deleted() and showfield order by rank",
				fieldsConnection);
			DataSet dsItemChkFields = new DataSet();
			aItemChkFields.Fill(dsItemChkFields, "ItemChkFields");
			int i;
			DataRowView rvItemChkFields;
			// The name's case differs from the one used in Fill; DataSet falls back to a
			// case-insensitive match when only one table matches.
			if(dsItemChkFields.Tables["itemChkFields"].Rows.Count > 0)
			{
				for(i=0; i<dsItemChkFields.Tables["itemChkFields"].Rows.Count; i++)
				{
					rvItemChkFields = dsItemChkFields.Tables["ItemChkFields"].DefaultView[i];
					message = message + rvItemChkFields["caption"].ToString().Trim() + " ";
					// Each field value names a column of item, and its trimmed value is read from
					// the new row. For example, caption "Price" with field "price1" holding 12.50
					// gives "Price 12.50<br>". A field name that is not an item column makes the
					// indexer throw.
					message += newRow[rvItemChkFields["field"].ToString().Trim()].ToString().Trim();
					message += "<br>";
				}
			}

			cItemChkFields = message;
			// An empty return means success; the display text is in cItemChkFields.
			return "";
		}
		
		/// <summary>
		/// Returns true when at least one itemcode row matches under the same trimmed, upper-cased
		/// comparison that CheckItem's subquery uses.
		/// </summary>
		public bool IsItemInItemCode(string itemCode)
		{
			bool t = true;
			
			OleDbConnection con = new OleDbConnection();
			con.ConnectionString = ConfigurationSettings.AppSettings["DataPath"];
			OleDbDataAdapter addCheck = new OleDbDataAdapter("select id_item, itemcode from itemcode where alltrim( upper( itemcode ) ) == ?", con);
			addCheck.SelectCommand.Parameters.Add(new OleDbParameter("itemCode", itemCode.ToUpper()));
			DataSet ds = new DataSet();
			addCheck.Fill(ds, "itemCode");
			if(ds.Tables["itemCode"].Rows.Count < 1)
			{
				t = false;
			}
			return t;
		}
	}
}
