/*
 * Lets the signed-in user edit their own row of the users table, found by the id in
 * Session["uid"]. On the first request, Page_Load fills the form from that row. On submit, Ontosub
 * writes the form back with a parameterized update and sends the user to their guestbook page. A
 * request without a uid is redirected to login before any database access.
 */
namespace Fentavo.Web.Gbnet
{
using System;
using System.Configuration;
using System.Data;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
public class UInfo : GBase
{
    public System.Web.UI.WebControls.TextBox pwd1;
    public System.Web.UI.WebControls.TextBox pwd2;
    public System.Web.UI.WebControls.TextBox sitemaster;
    public System.Web.UI.WebControls.TextBox email;
    public System.Web.UI.WebControls.TextBox sitename;
    public System.Web.UI.WebControls.TextBox url;
    public System.Web.UI.WebControls.TextBox content;
    public System.Web.UI.WebControls.Label uname;
    public System.Web.UI.WebControls.Label err;
    public System.Web.UI.WebControls.Button tosub;
    public System.Web.UI.WebControls.Button nosub;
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
        // Response.Redirect with one argument ends the response, so the load code below never runs
        // for a request without a uid.
        if(Session["uid"]==null)
            Response.Redirect("login.aspx");
        if(!IsPostBack)
        {
            String mydb=ConfigurationSettings.AppSettings["mydb"];
            String strCnn="Provider=Microsoft.Jet.OLEDB.4.0;Data Source="+Server.MapPath(mydb);
            String strSQL="select * from [users] where id=?";
            AccessDb ac=new AccessDb(strCnn);
            // Takes the first row directly, so if no user has this id, Rows[0] throws instead of
            // leaving the form empty.
            DataRow dr=ac.ExecuteDataSet(strSQL,"user",new OleDbParameter("@id",Session["uid"])).Tables["user"].Rows[0];
            uname.Text=dr["uname"].ToString();
            sitemaster.Text=dr["webmaster"].ToString();
            email.Text=dr["email"].ToString();
            sitename.Text=dr["sitename"].ToString();
            url.Text=dr["httplink"].ToString();
            content.Text=dr["siteinfo"].ToString();
        }
    }
    public void Ontosub(Object sender, EventArgs e)
    {
        if(Page.IsValid)
        {
            String mydb=ConfigurationSettings.AppSettings["mydb"];
            String strCnn="Provider=Microsoft.Jet.OLEDB.4.0;Data Source="+Server.MapPath(mydb);
            // OLE DB matches ? markers by position, not by name. The parameters below must keep
            // this order, with @id last for the where clause.
            String strSQL="update [users] set upsw=?,webmaster=?,email=?,sitename=?,httplink=?,siteinfo=? where id=?";
            AccessDb ac=new AccessDb(strCnn);
            // Every save writes pwd1 over the stored password, along with all the other fields.
            ac.ExecuteNonQuery(strSQL,new OleDbParameter("@upsw",pwd1.Text),new OleDbParameter("@webmaster",sitemaster.Text),new OleDbParameter("@email",email.Text),new OleDbParameter("@sitename",sitename.Text),new OleDbParameter("@httplink",url.Text),new OleDbParameter("@siteinfo",content.Text),new OleDbParameter("@id",Session["uid"]));
            // uname.Text was read from the database on the first load. It is URL-encoded so that
            // names with spaces or symbols survive in the query string.
            Response.Redirect("guestbook.aspx?user="+Server.UrlEncode(uname.Text));
        }
    }
}
}
