/*
 * Shows one owner's board, lets visitors post, and lets the signed-in owner reply or delete. The
 * user query value picks the board, and its id, name and display name live in ViewState so that
 * postbacks know which board they are on. Every change runs pgchk, then filldata, then plchk,
 * because the data fill and the button states both read the values pgchk recomputes.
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
	public class Guestbook : GBase{
		public Label err;
        public Label gnum;
		public Label npp;
        public Label pc;
        public Label np;
		/// <summary>
		/// These paging fields start at zero on every request; topages reloads them from ViewState
		/// and pgchk recomputes them.
		/// </summary>
		int pagesize;
        int pagenum;
		int count;
		int pageindex;
		public TextBox uname;
		public TextBox email;
        public TextBox url;
        public TextBox qq;
        public TextBox content;
		public DropDownList head;
		public DropDownList sex;
		public HtmlImage cool;
		public LinkButton first;
        public LinkButton pr;
        public LinkButton ne;
        public LinkButton back;
		public Repeater gb;
		public Label userinfo;
		public Label copyright;
		public Label version;
		public Label none;


		public void Page_Load(object sender, EventArgs e)
		{
			pagesize=5;		
			this.err.Visible=false;
			this.userinfo.Text="正式授权：<a href=\""+ConfigurationSettings.AppSettings["userurl"]+"\" target=\"_blank\">"+ConfigurationSettings.AppSettings["usersite"]+"</a> 免费使用。谢绝用于任何商业目的。 ";
			this.copyright.Text=Info.copyright;
			this.version.Text=Info.version;
			this.none.Text=" "+ConfigurationSettings.AppSettings["usersite"]+" ";
			if(!IsPostBack){
				string user=Request["user"];
				if(user==""||user==null)
					Response.Write("<script>alert(\"对不起，没找到您想访问的版面！\");</script>");					
				else{
					string mydb=ConfigurationSettings.AppSettings["mydb"];					
					string connectionstring="Provider=Microsoft.Jet.OLEDB.4.0;Data Source="+Server.MapPath(mydb);
					string sql="select id,uname,webmaster  from [users] where uname=?";
					AccessDb ad=new AccessDb(connectionstring);
					DataSet ds=ad.ExecuteDataSet(sql,"user",new OleDbParameter("@uname",user));
					if(ds.Tables["user"].Rows.Count==1){						
						ViewState["uid"]=ds.Tables["user"].Rows[0]["id"];
						ViewState["uname"]=ds.Tables["user"].Rows[0]["uname"];
						ViewState["webmaster"]=ds.Tables["user"].Rows[0]["webmaster"];
						this.err.Visible=true;						
						pgchk();						
						filldata();
						plchk();						
					}
					
				}
			}			
		}

		/// <summary>
		/// 换用户图标
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void toface(Object sender,EventArgs e){
			// Previews the chosen face by pointing the image at the selected item's value, which
			// topost also stores as the entry's face.
			cool.Src=this.head.SelectedItem.Value;			
		}
		/// <summary>
		/// 填充数据
		/// </summary>
		public void filldata(){			
			// Zero-based offset of the first row on this page: pageindex 2 with pagesize 5 gives
			// 10, so rows 10 to 14 of the newest-first list are shown.
			int first=pageindex*pagesize;			
			string mydb=ConfigurationSettings.AppSettings["mydb"];
			string connectionstring="Provider=Microsoft.Jet.OLEDB.4.0;Data Source="+Server.MapPath(mydb);
			// uid is the id read from the users table and kept in ViewState, so the filter matches
			// only this board's entries.
			string sql="select * from [guestbook] where uid="+ViewState["uid"].ToString()+" order by addtime desc";
			AccessDb ad=new AccessDb(connectionstring);
			DataSet ds=ad.ExecuteDataSet(sql,"dt",first,pagesize);
			gb.DataSource=ds;
			gb.DataBind();
			this.pc.Text=pagenum.ToString();
			this.gnum.Text=count.ToString();
			this.npp.Text=pagesize.ToString();
			this.np.Text=(pageindex+1).ToString();
		}		

		/// <summary>
		/// 返回记录条数
		/// </summary>
		/// <returns>count</returns>
		public int getcount(){
			string mydb=ConfigurationSettings.AppSettings["mydb"];
			string connectionstring="Provider=Microsoft.Jet.OLEDB.4.0;Data Source="+Server.MapPath(mydb);
			string sql="select count(id) from [guestbook] where uid="+ViewState["uid"].ToString();
			AccessDb ad=new AccessDb(connectionstring);
			return (ad.ExecuteScalar(sql));
		}

		/// <summary>
		/// 翻页
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void topages(Object sender,CommandEventArgs e){
			// The fields were reset for this request, so the stored paging values are reloaded
			// before any move.
			pageindex=(int)ViewState["pageindex"];
			count=(int)ViewState["count"];
			pagenum=(int)ViewState["pagenum"];
			switch(e.CommandName){
				case "fp":
					pageindex=0;
					break;
				case "prp":
					if(pageindex>0)pageindex--;
					break;
				case "nep":
					// Moves stay inside 0..pagenum-1. With 3 pages, nep on index 2 stays at 2 and
					// prp on index 0 stays at 0; an unknown command name keeps the index.
					if(pageindex<pagenum-1)pageindex++;
					break;
				case "bp":
					pageindex=Math.Max(pagenum-1,0);
					break;
			}
			ViewState["pageindex"]=pageindex;
			filldata();
			plchk();
		}

		/// <summary>
		/// 控件检查
		/// </summary>
		public void plchk(){
			this.first.Enabled=true;
			this.pr.Enabled=true;
			this.ne.Enabled=true;
			this.back.Enabled=true;
			if(pageindex==0){
				this.first.Enabled=false;
				this.pr.Enabled=false;
			}
			// With one page, both blocks apply and all four links are disabled. With no entries
			// pagenum is 0, so pageindex 0 never equals -1 and only first and previous are
			// disabled.
			if(pageindex==pagenum-1){
				this.back.Enabled=false;
				this.ne.Enabled=false;
			}
		}

		/// <summary>
		/// 翻页检查
		/// </summary>
		public void pgchk(){
			if(ViewState["pageindex"]==null)
				pageindex=0;
			else
				pageindex=(int)ViewState["pageindex"];
			count=getcount();
			// Ceiling division: 12 entries at 5 per page give 3 pages, 10 give 2, and 0 give 0.
			if(count%pagesize==0)
				pagenum=count/pagesize;
			else
				pagenum=count/pagesize+1;
			// Pulls the index back when entries shrink. For example, after the only entry on the
			// last page is deleted, index 2 with pagenum now 2 becomes 1.
			if(pageindex>=pagenum)
				pageindex=Math.Max(pagenum-1,0);
			ViewState["pageindex"]=pageindex;
			ViewState["count"]=count;
			ViewState["pagenum"]=pagenum;
		}	
	
		/// <summary>
		/// defalut 检查。
		/// </summary>
		/// <param name="d"></param>
		/// <returns></returns>
		public string chkc(string d){
			// Only the empty string is replaced with the placeholder; null is returned unchanged.
			if(d=="")
				return "无";
			else
				return d;
		}

		/// <summary>
		/// 回复留言
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void reply(Object sender,CommandEventArgs e){
			// A reply is allowed only when both the session name and the session id match this
			// board. A signed-in owner of another board gets no redirect, while a visitor with no
			// session is sent to login.
			if(Session["user"]!=null&&Session["uid"]!=null){
				if(Session["user"].ToString()==ViewState["uname"].ToString()&&Session["uid"].ToString()==ViewState["uid"].ToString()){
					Response.Redirect("Reply.aspx?id="+e.CommandArgument+"&uid="+ViewState["uid"].ToString()+"&user="+Server.UrlEncode(ViewState["uname"].ToString()));
				}
			}else            
				Response.Redirect("login.aspx");
		}

		/// <summary>
		/// 删除留言
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void delg(Object sender,CommandEventArgs e){
			if(Session["user"]!=null&&Session["uid"]!=null){
				if(Session["user"].ToString()==ViewState["uname"].ToString()&&Session["uid"].ToString()==ViewState["uid"].ToString()){
					string mydb=ConfigurationSettings.AppSettings["mydb"];
					string connectionstring="Provider=Microsoft.Jet.OLEDB.4.0;Data Source="+Server.MapPath(mydb);
					// Both ids pass through Convert.ToInt32 before they are joined into the SQL,
					// and the uid condition keeps the delete inside this board.
					string sql="delete from [guestbook] where id="+Convert.ToInt32(e.CommandArgument)+" and uid="+Convert.ToInt32(ViewState["uid"]);
					string sqlus="update [users] set hits=hits-1 where uname=?";
					AccessDb ad=new AccessDb(connectionstring);			
					ad.ExecuteNonQuery(sql);
					ad.ExecuteNonQuery(sqlus,new OleDbParameter("@uname",ViewState["uname"].ToString()));
					pgchk();
					filldata();
					plchk();
				}
			}else
				Response.Redirect("login.aspx");
		}

		/// <summary>
		/// 主人姓名
		/// </summary>
		/// <returns></returns>
		public string bz(){
			return ViewState["webmaster"].ToString();
		}
		/// <summary>
		/// 发表留言
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void topost(Object sender,EventArgs e){
			if(!Page.IsValid){
				this.err.Visible=true;
				this.err.Text="您填写的内容不完全";
			}else{			
				string mydb=ConfigurationSettings.AppSettings["mydb"];
				string connectionstring="Provider=Microsoft.Jet.OLEDB.4.0;Data Source="+Server.MapPath(mydb);
                string sql="insert into [guestbook] (uid,uname,guestname,email,sex,httpname,oicq,face,guests,addtime,ip) ";
				// uid is cast to int from ViewState before it is joined into the SQL. The ten
				// placeholders take the parameters below in the column list's order, since OleDb
				// binds them by position.
				sql+="values ("+(int)ViewState["uid"]+",?,?,?,?,?,?,?,?,?,?)";
				string sqlus="update [users] set hits=hits+1 where uname=?";
				AccessDb ad=new AccessDb(connectionstring);			
				ad.ExecuteNonQuery(sql,new OleDbParameter("@uname",ViewState["uname"].ToString()),new OleDbParameter("@guestname",uname.Text),new OleDbParameter("@email",this.email.Text),new OleDbParameter("@sex",sex.SelectedItem.Text),new OleDbParameter("@httpname",url.Text),new OleDbParameter("@oicq",qq.Text),new OleDbParameter("@face",head.SelectedItem.Value),new OleDbParameter("@guests",content.Text),new OleDbParameter("@addtime",DateTime.Now.ToString()),new OleDbParameter("@ip",Request.ServerVariables["REMOTE_ADDR"]));
				ad.ExecuteNonQuery(sqlus,new OleDbParameter("@uname",ViewState["uname"].ToString()));
				// Recomputing keeps the current page index. A new entry, sorted newest first,
				// therefore shows at once only when page one is being viewed.
				pgchk();
				filldata();
				plchk();
			}
		}		
	}
}
