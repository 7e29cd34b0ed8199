/*
 * Collects one serial number per post for an item being received, using the ItemInfo object in
 * session. On the first load, Session["counter"] starts at 1 and Session["recvQty"] is read from
 * row 0 of ItemView. Each ButtonEnter_Click inserts the serial into asnsrl against that row's
 * id_asndtl and increments the counter. Once the counter passes recvQty, the user is sent back to
 * RecItemEnter.aspx.
 */
namespace norvalor
{
    using System;
    using System.Data.OleDb;
    using System.Web;
    using System.Web.UI.WebControls;

    using System.Configuration;

    /// <summary>
    ///		Summary description for RecSerialEnter.
    /// </summary>
    public class RecSerialEnter : System.Web.UI.Page
    {
	    protected System.Web.UI.WebControls.Label Label1;
	    protected System.Web.UI.WebControls.Label lblDescription;
	    protected System.Web.UI.WebControls.Label lblErrorMessage;
	    protected System.Web.UI.WebControls.Button ButtonEnter;
	    protected System.Web.UI.WebControls.Label lblCount;

	    protected System.Web.UI.WebControls.TextBox tbSerialNumber;

	    private void Page_Load(object sender, System.EventArgs e)
	    {
		    if (!IsPostBack)
		    {
                // Set only on the first load. The counter is the number of the serial about to be
                // entered, so the label begins as "1 of N".
                Session["counter"] = 1;
			    // recvqty must hold integer text, or int.Parse throws.
			    Session["recvQty"] = int.Parse(((ItemInfo)Session["ItemInfo"]).ItemView[0].Row["recvqty"].ToString());
			    Update_Count((int) Session["counter"], (int) Session["recvQty"]);
			    lblDescription.Text = ((ItemInfo)Session["ItemInfo"]).ItemView[0].Row["desc1"].ToString()+
									  ((ItemInfo)Session["ItemInfo"]).ItemView[0].Row["desc2"].ToString();
		    }

        }

        private void Update_Count(int count, int total)
        {
	        lblCount.Text = count.ToString() + " of " + total.ToString();
        }

	    override protected void OnInit(EventArgs e)
	    {
	        //
	        // CODEGEN: This call is required by the ASP.NET Web Form Designer.
	        //
	        InitializeComponent();
	        base.OnInit(e);
	    }
		
	    /// <summary>
	    ///		Required method for Designer support - do not modify
	    ///		the contents of this method with the code editor.
	    /// </summary>
	    private void InitializeComponent()
	    {    
	        this.ButtonEnter.Click += new System.EventHandler(this.ButtonEnter_Click);
	        this.Load += new System.EventHandler(this.Page_Load);
	    }

        protected void ButtonEnter_Click(object sender, System.EventArgs e)
        {

	        // validate serial number
            lblErrorMessage.Text = "";

	        string pcSerialNumber = tbSerialNumber.Text;
	        // An empty serial is refused before any database work, and the counter does not move.
	        if ( pcSerialNumber.Length == 0 )
	        {
		        lblErrorMessage.Text = "Error: No serial number was entered.";
		        return;
	        }

	        // save to database table
	        OleDbConnection myConnection = new OleDbConnection( );
            // The connection string comes from the DataPath application setting.
            myConnection.ConnectionString = ConfigurationSettings.AppSettings["DataPath"];

	        myConnection.Open( );
	        try
	        {
	        OleDbCommand setCommand = new OleDbCommand( );
	        setCommand.Connection = myConnection;
	        // Both session settings are sent as one command on the same connection, before the
	        // insert runs.
	        setCommand.CommandText = "SET NULL OFF\r\nSET DELETED ON";

	        setCommand.ExecuteNonQuery( ); 

	        // build up sql string
	        string cSql = "";
	        // id_asndtl is taken from the current ItemInfo row, id_serial and logno are fixed at
	        // 0, and the serial is supplied through the "?" placeholder.
	        cSql = "INSERT INTO asnsrl ( id_asndtl, id_serial, serial, logno ) VALUES ( " +
				        ((ItemInfo)Session["ItemInfo"]).ItemView[0].Row["id_asndtl"].ToString() +  ',' +
				        "0 , "  + '?' + ',' + "0" + ')';

	        //
	        // Then make new OleDb command and execute it.
	        //
	        OleDbCommand myCommand = new OleDbCommand( cSql, myConnection );
	        // OleDb binds parameters by position, so this single value fills the single "?".
	        myCommand.Parameters.AddWithValue( "serial", pcSerialNumber );
	        myCommand.ExecuteNonQuery( ); 
	        }
	        finally
	        {
	        // The connection is closed even if a command throws. The exception still propagates,
	        // so the counter below is not advanced.
	        myConnection.Close( );
	        }

	        // update count
	        int counter = (int) Session["counter"];
	        // The counter advances only after the insert succeeded.
	        counter++;
            Session["counter"] = counter;

	        Update_Count((int) Session["counter"], (int) Session["recvQty"]);
	        // go back to ItemEnter if last

	        tbSerialNumber.Text = "";

	        // Example: with recvQty 3, the counter goes 1→2→3→4 over three serials. At 4, which
	        // equals 3+1, the page redirects.
	        if ((int) Session["counter"] == (int) Session["recvQty"]+1)
	        {
		        Response.Redirect("RecItemEnter.aspx");
	        }
        }
    }
}
