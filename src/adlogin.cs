/*
 * Handles the administrator login form. On a valid post it checks the entered name and password
 * against the admin table through positional parameters. Exactly one matching row stores its id in
 * Session under adid, which the management page requires, sets a 20-minute timeout and redirects
 * there; any other result writes a script alert instead.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.OleDb;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Fentavo.Web.Gbnet{
	public class Adlogin : GBase{
		public TextBox uname;
		public TextBox psw;
		public Button topost;
		public Label userinfo;
		public Label copyright;
		public Label version;
		public Label none;


		public void Page_Load(object sender, EventArgs e)
		{
			this.userinfo.Text="正式授权：<a href=\""+ConfigurationSettings.AppSettings["userurl"]+"\" target=\"_blank\">"+ConfigurationSettings.AppSettings["usersite"]+"</a> 免费使用。谢绝用于任何商业目的。 ";
			this.copyright.Text=Info.copyright;
			this.version.Text=Info.version;
			this.none.Text=" "+ConfigurationSettings.AppSettings["usersite"]+" ";
		}

		public void onpost(Object sender,EventArgs e){
			if(Page.IsValid){
				string mydb=ConfigurationSettings.AppSettings["mydb"];
				string connectionstring="Provider=Microsoft.Jet.OLEDB.4.0;Data Source="+Server.MapPath(mydb);
				string sql="select id from [admin] where adname=? and adpsw=?";
				AccessDb ad=new AccessDb(connectionstring);
				DataSet ds=ad.ExecuteDataSet(sql,"user",new OleDbParameter("@adname",this.uname.Text),new OleDbParameter("@adpsw",this.psw.Text));				
				// Any row count other than one, including duplicate matches, is treated as a
				// failed login.
				if(ds.Tables["user"].Rows.Count==1){
					Session["adid"]=ds.Tables["user"].Rows[0]["id"];
					Session.Timeout=20;
					Response.Redirect("manage.aspx");
				}else
					Response.Write("<script>alert(\"你竟然冒充超级管理员！\");</script>");
			}
		}
	}
}
