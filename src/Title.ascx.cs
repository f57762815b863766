/*
 * Sets the header links of a user control. The home link points at the stored website of the user
 * named by the user request value, and the other links point at fixed pages. All of this runs only
 * on the first request, because view state keeps the link URLs on postbacks. The home link falls
 * back to "#" unless exactly one user matches.
 */
namespace Fentavo.Web.Gbnet
{
using System;
using System.Data;
using System.Configuration;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using System.Data.OleDb;

	
public class Title : System.Web.UI.UserControl {
    public System.Web.UI.WebControls.HyperLink home;
    public System.Web.UI.WebControls.HyperLink info;
    public System.Web.UI.WebControls.HyperLink login;
    public System.Web.UI.WebControls.HyperLink newuser;
    public System.Web.UI.WebControls.HyperLink list;
    public void Page_Load(Object sender,EventArgs e)
    {
        if(!IsPostBack)
        {
            String uname=Request["user"];
            if(uname!=null)
                uname=uname.Replace("'","''");
            String mydb=ConfigurationSettings.AppSettings["mydb"];
            String strCnn="Provider=Microsoft.Jet.OLEDB.4.0;Data Source="+Server.MapPath(mydb);
            String strSQL="select httplink from [users] where uname='"+uname+"'";
            AccessDb ac=new AccessDb(strCnn);
            DataSet ds=ac.ExecuteDataSet(strSQL,"user");

            if(ds.Tables["user"].Rows.Count==1)
                home.NavigateUrl=ds.Tables["user"].Rows[0]["httplink"].ToString();
            else
                home.NavigateUrl="#";
        
            login.NavigateUrl="login.aspx";
            newuser.NavigateUrl="default.aspx";
            list.NavigateUrl="list.aspx";
        }
    }
}
}
