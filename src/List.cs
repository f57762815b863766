/*
 * Shows every row of the users table in a grid, most hits first, and fills the footer labels from
 * configuration and Info on every request. The grid is loaded only on the first request. After
 * that, view state keeps it, and a page change sets the new page index and reloads the whole table
 * so the grid can show that page.
 */
namespace Fentavo.Web.Gbnet
{
using System;
using System.Configuration;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
	
public class List : GBase
{
    public System.Web.UI.WebControls.DataGrid ul;
    public System.Web.UI.WebControls.Label userinfo;
    public System.Web.UI.WebControls.Label copyright;
    public System.Web.UI.WebControls.Label version;
    public System.Web.UI.WebControls.Label none;
    public void Page_Load(Object sender, EventArgs e)
    {
        userinfo.Text = "正式授权：<a href=\"" + ConfigurationSettings.AppSettings["userurl"] + "\" target=\"_blank\">" + ConfigurationSettings.AppSettings["usersite"] + "</a> 免费使用。谢绝用于任何商业目的。 ";
        copyright.Text = Info.copyright;
        version.Text = Info.version;
        none.Text = " " + ConfigurationSettings.AppSettings["usersite"] + " ";            
        if(!IsPostBack)
            filldata();
    }
    /// <summary>
    /// Builds a Jet connection string from the mydb setting mapped to a disk path, then binds the
    /// whole result set. The grid shows the rows for CurrentPageIndex.
    /// </summary>
    public void filldata()
    {

        String mydb=ConfigurationSettings.AppSettings["mydb"];
        String strCnn="Provider=Microsoft.Jet.OLEDB.4.0;Data Source="+Server.MapPath(mydb);
        String strSQL="select * from [users] order by hits desc";
        AccessDb ac=new AccessDb(strCnn);
        
        ul.DataSource=ac.ExecuteDataSet(strSQL);
        ul.DataBind();
    }
    public void topages(Object sender,DataGridPageChangedEventArgs e)
    {
        // The index must be set before filldata, because DataBind uses it to pick which page of
        // rows to show.
        ul.CurrentPageIndex=e.NewPageIndex;
        filldata();
    }

}
}
