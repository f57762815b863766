/*
 * Base page for every form here. At Init it takes the last path segment of the request URL,
 * lower-cased, as filename, and writes an HTML comment banner naming that file into the response
 * ahead of the page markup.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Fentavo.Web.Gbnet{
	public class GBase : Page
	{
		public string filename;
		
		protected void GetFilename(){
			//获得当前文件名
		filename=Request.Url.LocalPath;			
		// For /gb/Guestbook.aspx this gives guestbook.aspx. A path with no slash keeps the whole
		// string, because LastIndexOf returns -1 and the substring then starts at 0.
		filename=filename.Substring(filename.LastIndexOf("/")+1).ToLower();
		}

		public void Page_Init(Object sender, EventArgs e) {
			GetFilename();
			Response.Write("<!--\n");
			Response.Write("//---------------------------------------\n");
			Response.Write("//程序名称：晨星.net多用户留言板\n");
			Response.Write("//File:"+filename+"\n");
			Response.Write("//Version:0.1fix           Build:030901\n");
			Response.Write("//Written by lanyu\n");
			Response.Write("//Copyright (C) 2000-2003 晨星（TM）创新工作室 All rights reserved.\n");
			Response.Write("//Homepage:www.chenxing.example    Email:webmaster@chenxing.example\n");
			Response.Write("//---------------------------------------\n");
			Response.Write("//注意：本程序免费授权个人网站使用，请务用于商业目的。\n");
			Response.Write("//提示：商业使用本程序请联系 webmaster@chenxing.example。提供低价或免费商业版本。\n");
			Response.Write("//---------------------------------------\n");
			Response.Write("//了解本程序最新版本及工作室其他作品情况，请访问：www.chenxing.example\n");
			Response.Write("//---------------------------------------\n");
			Response.Write("-->\n");
		}
	}
}
