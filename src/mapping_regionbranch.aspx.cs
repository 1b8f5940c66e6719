/*
 * Lists, adds, renames and deletes BranchCode/BranchName rows of the ponta_mappingregionbranch
 * table through one GridView. On first load and after each write, BindTable queries the whole
 * table and caches the result in ViewState, and BindGrid redraws the grid from that cache, so
 * entering or leaving edit mode does not touch the database. Add, update and delete each open a
 * connection, run SQL built from escaped text, then requery. OnRowEditing stores the edited row's
 * original branch code in Session, and OnUpdate uses it as the WHERE key, so an edit must start
 * before an update. Failures appear as JavaScript alerts written into the response.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using MySql.Data.MySqlClient;

public partial class Setting_mapping_regionbranch : System.Web.UI.Page
{
    /// <summary>
    /// Each handler that writes to the database replaces this with a new connection from
    /// EstablishConnection, and Page_Unload closes whichever connection it holds last.
    /// </summary>
    MySqlConnection objCon = new MySqlConnection();
    POSMySQL.POSControl.CDBUtil objDB = new POSMySQL.POSControl.CDBUtil();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            try
            {
                objCon = objDB.EstablishConnection();
                BindTable();                
            }
            catch (Exception)
            {
                // With no connection, the add inputs are disabled so an insert cannot be tried.
                tbaddbranchcode.Enabled = false;
                tbaddbranchname.Enabled = false;
                
                btnadddata.Enabled = false;
                Response.Write("<SCRIPT LANGUAGE='JAVASCRIPT'>alert('connect database failed.')</SCRIPT>");
            }

        }
    }
    public void BindTable()
    {
        try
        {
            DataTable settingtable = new DataTable();
            // Needs objCon to be opened by the caller first; both Page_Load and the write handlers
            // do this before calling.
            settingtable = objDB.List("SELECT * FROM ponta_mappingregionbranch", objCon);

            // The cached copy and the grid are refreshed on every query, so an empty result clears them.
            ViewState["settingtable"] = settingtable;
            BindGrid();
        }
        catch (Exception)
        {
            Response.Write("Data table not found.");
        }
    }
    protected void BindGrid()
    {
        // Shows the table as of the last BindTable, not the current database contents.
        gv_setting.DataSource = ViewState["settingtable"];
        gv_setting.DataBind();        
    }
    protected void OnRowCreated(object sender, GridViewRowEventArgs e)
    {
        if (gv_setting.EditIndex == e.Row.RowIndex)
        {
            // Only the row in edit mode is walked; i is the column index that matches each cell to
            // its header cell.
            int i = 0;
            foreach (TableCell cell in e.Row.Cells)
            {
                if (cell.Controls.Count > 0)
                {
                    if (cell.Controls[0] is TextBox)
                    {
                        TextBox txt = new TextBox();
                        txt.ID = "txt" + gv_setting.HeaderRow.Cells[i].Text.Replace(" ", "");
                    }
                    else
                    {
                        cell.FindControl("updatesetting");
                    }
                }
                i++;
            }
        }
    }
    protected void OnRowEditing(object sender, GridViewEditEventArgs e)
    {
        Session["mapping_regionbranch_updatebranchcode"] = null;

        gv_setting.EditIndex = e.NewEditIndex;
        // The cell text is HTML-encoded by the grid, so it is decoded to get the stored code back,
        // e.g. "A&amp;B" becomes "A&B".
        string branchcode = HttpUtility.HtmlDecode(gv_setting.Rows[e.NewEditIndex].Cells[0].Text);
        // Keeps the original code so the UPDATE can find the row even if the user changes
        // BranchCode.
        Session["mapping_regionbranch_updatebranchcode"] = branchcode;
        BindGrid();
    }
    protected void OnAdd()
    {
        try
        {
            objCon = objDB.EstablishConnection();

            if (tbaddbranchcode.Text.Length > 0 && tbaddbranchname.Text.Length > 0)
            {
                objDB.sqlExecute("INSERT INTO ponta_mappingregionbranch (BranchCode, BranchName) VALUES ('"
                                    + MySqlHelper.EscapeString(tbaddbranchcode.Text) + "','"
                                    + MySqlHelper.EscapeString(tbaddbranchname.Text)
                                    + "');", objCon);
                  
                tbaddbranchcode.Text = "";
                tbaddbranchname.Text = "";

                BindTable();
            }
            else
            {
                Response.Write("<SCRIPT LANGUAGE='JAVASCRIPT'>alert('Please insert data.')</SCRIPT>");
            }

        }
        catch (Exception)
        {
            Response.Write("<SCRIPT LANGUAGE='JAVASCRIPT'>alert('Add data failed.')</SCRIPT>");
        }
    }
    protected void OnUpdate(object sender, EventArgs e)
    {
        // The clicked button's naming container is the grid row; in edit mode its first two cells
        // hold TextBoxes.
        GridViewRow row = (sender as LinkButton).NamingContainer as GridViewRow;
        
        try
        {
            String branchcode = (row.Cells[0].Controls[0] as TextBox).Text;
            String branchname = (row.Cells[1].Controls[0] as TextBox).Text;

            if (branchcode.Length > 0 && branchname.Length > 0)
            {
                objCon = objDB.EstablishConnection();

                // If the Session key is missing, Convert.ToString yields an empty string, so the
                // WHERE clause matches only rows whose BranchCode is empty.
                objDB.sqlExecute("UPDATE ponta_mappingregionbranch SET BranchCode='" + MySqlHelper.EscapeString(branchcode)
                                                                   + "', branchName='" + MySqlHelper.EscapeString(branchname)
                                                                   + "' WHERE BranchCode='" + MySqlHelper.EscapeString(Convert.ToString(Session["mapping_regionbranch_updatebranchcode"])) + "'", objCon);
                
                //Reset the edit index.
                gv_setting.EditIndex = -1;
                //Bind data to the GridView control.
                BindTable();
            }
            else
            {
                Response.Write("<SCRIPT LANGUAGE='JAVASCRIPT'>alert('Please insert data.')</SCRIPT>");
            }
        }
        catch (Exception)
        {
            Response.Write("<SCRIPT LANGUAGE='JAVASCRIPT'>alert('Updata data failed.')</SCRIPT>");
        }
    }
    public void OnCancel()
    {
        // Leaving edit mode redraws from the ViewState cache without a new query.
        gv_setting.EditIndex = -1;
        BindGrid();
    }

    protected void OnRowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        string confirmValue = Request.Form["confirm_value"];
        // Deletion runs only when the posted confirm_value field equals "Yes"; any other value, or
        // none, shows the cancelled alert.
        if (confirmValue == "Yes")
        {
            gv_setting.EditIndex = -1;
            string branchcode = HttpUtility.HtmlDecode(gv_setting.Rows[e.RowIndex].Cells[0].Text);

            try
            {
                objCon = objDB.EstablishConnection();
                objDB.sqlExecute("DELETE FROM ponta_mappingregionbranch WHERE BranchCode='" + MySqlHelper.EscapeString(branchcode) + "'", objCon);
                BindTable();
            }
            catch (Exception)
            {
                Response.Write("<SCRIPT LANGUAGE='JAVASCRIPT'>alert('Delete data failed.')</SCRIPT>");
            }
        }
        else
        {
            Response.Write("<SCRIPT LANGUAGE='JAVASCRIPT'>alert('You are canceled.')</SCRIPT>");
        }
    }

    protected void Page_Unload(object sender, EventArgs e)
    {
        // Runs at the end of every request, so the connection opened by any handler is closed
        // here.
        objCon.Close();
    }
    protected void canclesetting_Click(object sender, EventArgs e)
    {
        OnCancel();
    }
    protected void btnadddata_Click(object sender, EventArgs e)
    {
        OnAdd();
    }
}
