using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Fentavo.Web.Gbnet{
	public class Info
	{		
		//留言本版权信息
		public static string copyright="版权所有：<a href=\"http://www.chenxing.example\" target=\"_blank\" title=\"☆个人网站免费版本☆\">ChenXing.Example </a> ";
		public static string version="版本：v0.1 Fix";
		/*
		* 邮件发送参数
		*/
		public static string MailDomain="";
		/// <summary>
		/// These mail fields are writable statics, so one assignment changes them for every request
		/// in the application domain.
		/// </summary>
		public static string From="";
		public static string FromName="";
		public static string ReplyTo="";
	}
}
