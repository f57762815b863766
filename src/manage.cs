/*
 * Lists every account for the administrator in a paged grid, and deletes an account together with
 * its entries. Access requires Session adid from the admin login. The grid is bound to a fresh
 * query on the first load, on each page change and after each delete.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Fentavo.Web.Gbnet{
	public class Manage : GBase{
		public DataGrid ul;
		public Label test;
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
			try{
				// ToString runs before the null test, so a missing adid throws and the catch
				// performs the redirect.
				if(Session["adid"].ToString()==""||Session["adid"]==null)
					Response.Redirect("adlogin.aspx");
			}catch{
				Response.Redirect("adlogin.aspx");
			}
			if(!IsPostBack)
				filldata();
		}

		public void filldata(){
			string mydb=ConfigurationSettings.AppSettings["mydb"];
			string connectionstring="Provider=Microsoft.Jet.OLEDB.4.0;Data Source="+Server.MapPath(mydb);
			string sql="select * from [users]";
			AccessDb ad=new AccessDb(connectionstring);
			ul.DataSource=ad.ExecuteDataSet(sql);
			ul.DataBind();
		}
		public void topages(Object sender,DataGridPageChangedEventArgs e){
			// The grid does its own paging, so the new index is set and the whole table is bound
			// again.
			ul.CurrentPageIndex=e.NewPageIndex;
			filldata();
		}
		public void deluser(Object sender,DataGridCommandEventArgs e){
			string mydb=ConfigurationSettings.AppSettings["mydb"];
			string connectionstring="Provider=Microsoft.Jet.OLEDB.4.0;Data Source="+Server.MapPath(mydb);
			// The id is read from the first cell and the name from the second, so the grid's
			// column order must keep them there. The entries are deleted before the account.
			string sql="delete from [guestbook] where uid="+Convert.ToInt32(e.Item.Cells[0].Text);
			string sqlus="delete from [users] where id="+Convert.ToInt32(e.Item.Cells[0].Text);
			AccessDb ad=new AccessDb(connectionstring);
			try{
				ad.ExecuteNonQuery(sql);
				ad.ExecuteNonQuery(sqlus);
				test.Text="成功删除用户："+e.Item.Cells[1].Text;
				filldata();
			}catch(Exception er){
				test.Text="出现异常错误，删除失败。";
				throw(er);
			}
		}
	}
}
