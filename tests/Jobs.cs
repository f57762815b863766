/*
 * Drives the guestbook site end to end over HTTP, one test per task, through a single Site fixture
 * that xUnit shares across the class. All tests share one running site and database, so each test
 * makes guestbooks under its own names and compares counts against a value read first. Open,
 * Register and Login each start a fresh Browser with its own cookies, so a page they return
 * belongs to a new visitor with no login. Assertions read labels, links and message tables from
 * the returned HTML, and Site.Sql checks database values the pages do not show.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Fentavo.Web.Gbnet.Tests;

// One test a job of the site, each through its pages as a visitor, an owner or the admin uses them.
public class Jobs : IClassFixture<Site>
{
    /// <summary>
    /// The login page shows this text when the name and password do not match; the edit test also
    /// uses it to check that the old password was refused.
    /// </summary>
    const string Refused = "你哪个版的斑竹都不是啊！";
    readonly Site site;

    public Jobs(Site site) => this.site = site;

    /// <summary>
    /// Each call builds a new Browser with its own cookie container, so two pages opened this way
    /// never share a login.
    /// </summary>
    Browser Open(string path) => new Browser(site).Get(path);

    /// <summary>
    /// Both password fields get "pw", so they match, and every Login in the tests depends on that
    /// password; the browser that comes back is already on the new guestbook.
    /// </summary>
    Browser Register(string name, string url = "http://owner.example/") =>
        Open("default.aspx").Submit("申请", "username", name, "pwd1", "pw", "pwd2", "pw", "sitemaster", "主人", "url", url);

    Browser Login(string name, string password) => Open("login.aspx").Submit("登录", "uname", name, "psw", password);

    /// <summary>
    /// Returns the same browser after the postback, so calls can be chained or the page checked
    /// afterwards.
    /// </summary>
    static Browser Leave(Browser book, string guest, string text) => book.Submit("发表留言", "uname", guest, "content", text);

    [Fact]
    public void Register_opens_each_new_guestbook_with_its_welcome()
    {
        // The count is read first because other tests in the class may already have added users to
        // the shared database.
        var count = int.Parse(Open("default.aspx").Label("count"));
        foreach (var name in new[] { "first", "second" })
        {
            var book = Register(name);
            Assert.Equal("/guestbook.aspx?user=" + name, book.Url.PathAndQuery);
            Assert.Contains("您的留言板申请成功，已经正式启用，请牢记你的访问方法：http://127.0.0.1/guestbook.aspx?user=" + name, book.Html);
        }
        Assert.Equal(count + 2, int.Parse(Open("default.aspx").Label("count")));
        // A name that already exists is refused with an error label, and the count below shows no
        // user was added.
        Assert.Equal("您输入的用户帐号已经存在，请更换。", Register("first").Label("err"));
        // The page's reply is not checked here; the unchanged count after this line is what proves
        // that mismatched passwords register nothing.
        Open("default.aspx").Submit("申请", "username", "mismatch", "pwd1", "a", "pwd2", "b", "sitemaster", "主人");
        Assert.Equal(count + 2, int.Parse(Open("default.aspx").Label("count")));
    }

    [Fact]
    public void Guestbook_pages_five_messages_newest_first()
    {
        // With no user in the query, the guestbook shows its not-found text.
        Assert.Contains("对不起，没找到您想访问的版面！", Open("guestbook.aspx").Html);
        var book = Register("pages");
        Thread.Sleep(1100);
        for (var i = 1; i <= 6; i++)
            Leave(book, "来客", "第" + i + "条");
        // Registration writes a welcome message, so six left messages make seven in all, and at
        // five a page that gives two pages, with the first shown.
        Assert.Equal(new[] { "7", "2", "1", "5" }, new[] { book.Label("gnum"), book.Label("pc"), book.Label("np"), book.Label("npp") });
        // On the first page, the first and previous links have no href, while next has one.
        Assert.Equal(new[] { "", "" }, new[] { book.Href("first"), book.Href("pr") });
        Assert.NotEqual("", book.Href("ne"));
        var firstPage = book.Messages;
        Assert.Equal(5, firstPage.Length);
        // The second page holds the two oldest messages, and the welcome is the last because it
        // was written first.
        book.Click("下一页");
        Assert.Equal("2", book.Label("np"));
        Assert.Equal(new[] { "", "" }, new[] { book.Href("ne"), book.Href("back") });
        Assert.Equal(2, book.Messages.Length);
        Assert.Contains("申请成功", book.Messages[1]);
        // Between them, the two pages hold all six left messages.
        Assert.Equal(6, firstPage.Concat(book.Messages).Count(m => Regex.IsMatch(m, "第\\d条")));
        var lastPage = book.Messages;
        // The first and last links must give back exactly the pages already seen.
        book.Click("首页");
        Assert.Equal(firstPage, book.Messages);
        book.Click("尾页");
        Assert.Equal(lastPage, book.Messages);
    }

    [Fact]
    public void A_visitor_leaves_a_message_with_a_chosen_face()
    {
        var book = Register("visited");
        // Posts the face list's change as its script would, naming head as the event target.
        book.Post("__EVENTTARGET", "head", "head", "image/03.gif");
        Assert.Contains("<img src=\"image/03.gif\" id=\"cool\"", book.Html);
        Leave(book, "来客", "你好");
        Assert.Equal("2", book.Label("gnum"));
        Assert.Contains("<img src='image/03.gif' /><br />来客", book.Message("你好"));
        // Empty content is refused with an error, and the message count stays at 2.
        Leave(book, "来客", "");
        Assert.Equal("您填写的内容不完全", book.Label("err"));
        Assert.Equal("2", book.Label("gnum"));
        // The refused post leaves hits at 1.
        Assert.Equal("1", site.Sql("select hits from users where uname='visited'"));
    }

    [Fact]
    public void Header_links_home_to_the_owner_site()
    {
        Register("header", "http://header.example/");
        var book = Open("guestbook.aspx?user=header");
        Assert.Equal("http://header.example/", book.Href("title_home"));
        Assert.Equal(new[] { "login.aspx", "default.aspx", "list.aspx", "uinfo.aspx" },
            new[] { book.Href("title_login"), book.Href("title_newuser"), book.Href("title_list"), book.Href("title_info") });
        // The front page has no owner, so its home link is "#".
        Assert.Equal("#", Open("default.aspx").Href("title_home"));
    }

    [Fact]
    public void Owner_login_opens_the_own_guestbook()
    {
        Register("owner");
        Assert.Contains(Refused, Login("owner", "wrong").Html);
        Assert.Equal("/guestbook.aspx?user=owner", Login("owner", "pw").Url.PathAndQuery);
    }

    [Fact]
    public void Owner_replies_to_a_message()
    {
        var book = Register("replied");
        Leave(book, "来客", "请回复");
        // Clicking reply without a login sends the visitor to the login page.
        Assert.Equal("/login.aspx", book.Click("回复", book.Message("请回复")).Url.AbsolutePath);
        var owner = Login("replied", "pw");
        owner.Click("回复", owner.Message("请回复"));
        Assert.Equal("/Reply.aspx", owner.Url.AbsolutePath);
        owner.Submit("回复", "rp", "谢谢来访");
        Assert.Equal("/guestbook.aspx?user=replied", owner.Url.PathAndQuery);
        Assert.Contains("版主 主人 回复：谢谢来访", owner.Message("请回复"));
        // Even for the logged-in owner, this id and uid lead to login instead of the reply page.
        Assert.Equal("/login.aspx", owner.Get("Reply.aspx?id=1&uid=0&user=replied").Url.AbsolutePath);
        Register("other");
        // Another owner, logged in, posts a reply to this guestbook's message under its own uid;
        // the check below requires the first reply to still show.
        Login("other", "pw").Get($"Reply.aspx?id={site.Sql("select id from guestbook where guests='请回复'")}&uid={site.Sql("select id from users where uname='other'")}&user=other")
            .Submit("回复", "rp", "别人的回复");
        Assert.Contains("谢谢来访", owner.Get("guestbook.aspx?user=replied").Message("请回复"));
    }

    [Fact]
    public void Owner_deletes_a_message()
    {
        var book = Register("deleted");
        Leave(book, "来客", "请删除");
        // Clicking delete without a login sends the visitor to the login page.
        Assert.Equal("/login.aspx", book.Click("删除", book.Message("请删除")).Url.AbsolutePath);
        Register("stranger");
        var stranger = Login("stranger", "pw").Get("guestbook.aspx?user=deleted");
        // A logged-in owner of a different guestbook clicks delete, and the count stays at 2.
        stranger.Click("删除", stranger.Message("请删除"));
        Assert.Equal("2", stranger.Label("gnum"));
        var owner = Login("deleted", "pw");
        owner.Click("删除", owner.Message("请删除"));
        Assert.Equal("1", owner.Label("gnum"));
        Assert.DoesNotContain(owner.Messages, m => m.Contains("请删除"));
        // With the only left message deleted, hits goes back to 0.
        Assert.Equal("0", site.Sql("select hits from users where uname='deleted'"));
        owner.Click("删除", owner.Message("申请成功"));
        // With even the welcome deleted, the last page still reports page 1.
        Assert.Equal("1", owner.Click("尾页").Label("np"));
    }

    [Fact]
    public void List_shows_guestbooks_by_hits_over_pages()
    {
        for (var i = 0; i < 11; i++)
            Register("listed" + i);
        // listed5 gets two messages, listed3 one and listed0 none, so an ordering by hits must put
        // them in that order.
        Leave(Leave(Open("guestbook.aspx?user=listed5"), "来客", "一"), "来客", "二");
        Leave(Open("guestbook.aspx?user=listed3"), "来客", "一");
        var list = Open("list.aspx");
        var names = new List<string>();
        // Collects the guestbook names from every page until Next finds no further page.
        do
            names.AddRange(Regex.Matches(list.Html, "guestbook.aspx\\?user=([^\"]+)\">").Select(m => m.Groups[1].Value));
        while (list.Next());
        // The names across all pages must add up to the front page's count.
        Assert.Equal(int.Parse(Open("default.aspx").Label("count")), names.Count);
        Assert.True(names.IndexOf("listed5") < names.IndexOf("listed3") && names.IndexOf("listed3") < names.IndexOf("listed0"));
    }

    [Fact]
    public void Admin_login_opens_manage()
    {
        Assert.Contains("你竟然冒充超级管理员！", Open("adlogin.aspx").Submit("登录", "uname", "admin", "psw", "wrong").Html);
        Assert.Equal("/manage.aspx", Open("adlogin.aspx").Submit("登录", "uname", "admin", "psw", "admin").Url.AbsolutePath);
    }

    [Fact]
    public void Admin_deletes_a_user_with_all_messages()
    {
        // Without the admin login, the manage page sends the visitor to the admin login.
        Assert.Equal("/adlogin.aspx", Open("manage.aspx").Url.AbsolutePath);
        Leave(Register("removed"), "来客", "再见");
        var admin = Open("adlogin.aspx").Submit("登录", "uname", "admin", "psw", "admin");
        // Pages through the user grid until the row appears; if Next reports the last page first,
        // the test fails.
        while (!admin.Html.Contains("<td>removed</td>"))
            Assert.True(admin.Next());
        // Cutting out the row makes Click find this user's delete link and no other.
        var row = Regex.Match(admin.Html, "<td>removed</td>.*?</tr>", RegexOptions.Singleline).Value;
        admin.Click("删除", row);
        Assert.Equal("成功删除用户：removed", admin.Label("test"));
        // sqlite3 joins columns with "|", so "0|0" means neither the user nor any of its messages
        // remain.
        Assert.Equal("0|0", site.Sql("select (select count(*) from users where uname='removed'), (select count(*) from guestbook where uname='removed')"));
    }

    [Fact]
    public void Owner_edits_the_guestbook_details()
    {
        // Without a login, the details page sends the visitor to login.
        Assert.Equal("/login.aspx", Open("uinfo.aspx").Url.AbsolutePath);
        Register("edited", "http://old.example/");
        var owner = Login("edited", "pw").Get("uinfo.aspx");
        Assert.Contains("value=\"http://old.example/\"", owner.Html);
        owner.Submit("保存", "pwd1", "new", "pwd2", "new", "url", "http://new.example/");
        Assert.Equal("/guestbook.aspx?user=edited", owner.Url.PathAndQuery);
        Assert.Equal("http://new.example/", owner.Href("title_home"));
        // After the change, the old password is refused and the new one opens the guestbook.
        Assert.Contains(Refused, Login("edited", "pw").Html);
        Assert.Equal("/guestbook.aspx?user=edited", Login("edited", "new").Url.PathAndQuery);
    }
}
