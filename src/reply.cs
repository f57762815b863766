/*
 * Lets a signed-in owner reply to one entry. The first load keeps the entry id and board name from
 * the query in ViewState, and sends anyone whose session uid differs from the query uid to login.
 * Posting updates the entry and returns to the board.
 */
using System;
using System.Configuration;
using System.Data.OleDb;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Fentavo.Web.Gbnet{
	public class Reply:GBase{
		public TextBox rp;
		public Button topost;
		public Button nopost;
		public Label userinfo;
		public Label copyright;
		public Label version;
		public Label none;
		public void Page_Load(object sender,EventArgs e){
			this.userinfo.Text="正式授权：<a href=\""+ConfigurationSettings.AppSettings["userurl"]+"\" target=\"_blank\">"+ConfigurationSettings.AppSettings["usersite"]+"</a> 免费使用。谢绝用于任何商业目的。 ";
			this.copyright.Text=Info.copyright;
			this.version.Text=Info.version;
			this.none.Text=" "+ConfigurationSettings.AppSettings["usersite"]+" ";
			if(!IsPostBack){
				ViewState["gid"]=Request["id"];
				ViewState["user"]=Request["user"];
				if(Session["uid"]==null||Session["uid"].ToString()!=Request["uid"])
					Response.Redirect("login.aspx");
			}
		}
		public void onpost(Object sender,EventArgs e){
			string mydb=ConfigurationSettings.AppSettings["mydb"];
			string connectionstring="Provider=Microsoft.Jet.OLEDB.4.0;Data Source="+Server.MapPath(mydb);
			// The where clause binds uid to the session's id, so only an entry on the signed-in
			// owner's board can change. The three parameters follow the rely, relytime and uid
			// order.
			string sql="update [guestbook] set rely=?,relytime=? where id="+Convert.ToInt32(ViewState["gid"])+" and uid=?";
			AccessDb ad=new AccessDb(connectionstring);			
			string reply=rp.Text;
			rp.Text=sql;
			ad.ExecuteNonQuery(sql,new OleDbParameter("@rely",reply),new OleDbParameter("@relytime",DateTime.Now.ToString()),new OleDbParameter("@uid",Session["uid"]));
			Response.Redirect("guestbook.aspx?user="+Server.UrlEncode(ViewState["user"].ToString()));
		}
	}
}
