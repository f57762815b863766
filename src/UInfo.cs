namespace Fentavo.Web.Gbnet
{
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
}
}
