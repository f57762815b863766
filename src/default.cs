/*
 * Serves the sign-up page for new board owners. The first load shows how many accounts exist and
 * an example board address. Submitting checks that the name is free, inserts the user, looks up
 * the new id by name, writes a welcome entry into that board and redirects to it. The lookup has
 * to follow the insert, because the insert gives back no id.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data.OleDb;

namespace Fentavo.Web.Gbnet{
	public class Default : GBase{
		public TextBox username;
		public TextBox pwd1;
        public TextBox pwd2;
        public TextBox sitemaster;
        public TextBox email;
        public TextBox sitename;
        public TextBox url;
        public TextBox content;
        public Label yoururl;
        public Label count;
		public Label err;
        public Button tosub;
        public Button nosub;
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
			if(!IsPostBack){
				string mydb=ConfigurationSettings.AppSettings["mydb"];
				string connectionstring="Provider=Microsoft.Jet.OLEDB.4.0;Data Source="+Server.MapPath(mydb);
				string sql="select count(id) from [users]";
				AccessDb ad=new AccessDb(connectionstring);
				count.Text=ad.ExecuteScalar(sql).ToString();
				string url1=("http://"+Request.ServerVariables["SERVER_NAME"]+Request.ServerVariables["SCRIPT_NAME"]);
				// Drops the last 12 characters of this script's URL and appends guestbook.aspx.
				// The example therefore points at the board page in the same folder only while
				// this page's file name is 12 characters long.
				yoururl.Text=url1.Remove(url1.Length-12,12)+"guestbook.aspx?user=你的帐号";
								
			}			
		}

		public void Ontosub(object sender, EventArgs e){
			if(Page.IsValid){
				string mydb=ConfigurationSettings.AppSettings["mydb"];
				string connectionstring="Provider=Microsoft.Jet.OLEDB.4.0;Data Source="+Server.MapPath(mydb);
				//检测帐号是否存在
				string sql="select id  from [users] where uname=?";
				AccessDb ad=new AccessDb(connectionstring);
				OleDbDataReader odr=ad.ExecuteReader(sql,new OleDbParameter("@uname",this.username.Text));
				// The reader is closed on both branches because CloseConnection keeps the
				// connection open until it is closed.
				if(odr.Read()){
					odr.Close();
					this.err.Visible=true;
					this.err.Text="您输入的用户帐号已经存在，请更换。";
				}else{
					odr.Close();
					sql="insert into [users] (uname,upsw,email,webmaster,sitename,httplink,siteinfo,addtime) ";
					sql+="values (?,?,?,?,?,?,?,?)";
					// The eight parameters must stay in the column list's order because OleDb
					// binds them by position; addtime is stored as the server's local date text.
					ad.ExecuteNonQuery(sql,new OleDbParameter("@uname",username.Text),new OleDbParameter("@upsw",pwd1.Text),new OleDbParameter("@email",email.Text),new OleDbParameter("@webmaster",sitemaster.Text),new OleDbParameter("@sitename",sitename.Text),new OleDbParameter("@httplink",url.Text),new OleDbParameter("@siteinfo",content.Text),new OleDbParameter("@addtime",DateTime.Now.ToString()));
					//——===创建留言板首条记录
					int uid=(int)ad.ExecuteDataSet("select id from [users] where uname=?","user",new OleDbParameter("@uname",username.Text)).Tables["user"].Rows[0]["id"];
                    // uid goes into the SQL as an integer. The name, the welcome text carrying the
                    // board address and the time fill the three placeholders, in that order.
                    string sqlguest="insert into [guestbook] (uid,uname,guestname,email,sex,httpname,oicq,face,guests,addtime) ";
					string url1=("http://"+Request.ServerVariables["SERVER_NAME"]+Request.ServerVariables["SCRIPT_NAME"]);
					sqlguest+="values ("+uid+",?,'晨星工作室','webmaster@chenxing.example','帅哥','http://www.chenxing.example','12345678','image/01.gif',?,?)";
					ad.ExecuteNonQuery(sqlguest,new OleDbParameter("@uname",username.Text),new OleDbParameter("@guests","您的留言板申请成功，已经正式启用，请牢记你的访问方法："+url1.Remove(url1.Length-12,12)+"guestbook.aspx?user="+username.Text),new OleDbParameter("@addtime",DateTime.Now.ToString()));
					Response.Redirect("guestbook.aspx?user="+Server.UrlEncode(username.Text));
				}
			}
		}
	}
}
