/*
 * Drives the picture channel's back office through one admin browser and checks the results both
 * in the database and on the public pages. Each test first enters a fresh channel with
 * EnterChannel. Later admin pages are requested with no menu id, so they depend on that visit
 * having chosen the channel, and RootClass finds the class the visit made. Rows are often written
 * straight into the database with site.Execute, whose result serves as the new row's id, so a test
 * can set up or clear data that the pages then act on.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace PelleTro.Tests.Web
{
    /// <summary>Jobs 83 to 86: picture classes and picture items of a picture channel, in the back office.</summary>
    [Collection("Site")]
    public class PictureAdminTests
    {
        /// <summary>
        /// Shared through the xUnit "Site" collection, so every test class in that collection works
        /// against the same site and database. Each test's own channel file name keeps its rows
        /// apart.
        /// </summary>
        private readonly Site site;
        /// <summary>
        /// One browser serves all admin requests of a test, so whatever EnterChannel's visit sets
        /// up is seen by the requests that follow.
        /// </summary>
        private readonly Browser admin;

        public PictureAdminTests(Site site)
        {
            this.site = site;
            admin = Admin.Browser(site);
        }

        /// <summary>Enters the channel the way its left-menu link does; this makes the channel's root class.</summary>
        private int EnterChannel(string fileName)
        {
            int menu = UploadChannels.Menu(site, 3, fileName);
            // Only the effect of the visit is needed; the returned page is dropped.
            admin.Get("admin/Pic.aspx?menuId=" + menu);
            return menu;
        }

        private int RootClass(int menu)
        {
            // The root class is the channel's class with ParentId 0; classes and pictures added
            // with no class chosen are expected to hang under it.
            return Convert.ToInt32(site.Scalar("SELECT PicClassId FROM picClass WHERE MenuId=? AND ParentId=0", menu));
        }

        [Fact]
        public void PictureClassesAreAddedAndRenamed()
        {
            int menu = EnterChannel("pic13cls");
            // PicClass.aspx carries no menu id, so the new class lands in the channel entered
            // above; the next assert checks it sits directly under the root class.
            Page added = admin.Post(admin.Get("admin/PicClass.aspx"), "AddClass", "ClassName", "车间", "FileName", "pic13shop");
            Assert.Contains("分类添加成功", added.Html);
            Assert.Equal(RootClass(menu), Convert.ToInt32(site.Scalar("SELECT ParentId FROM picClass WHERE FileName='pic13shop'")));

            Page editing = admin.Post(added, "EditBt");
            // EditBt puts the list into edit mode. The regex takes the name prefix of the first
            // row's ClassName input, a form such as ...PicClassList$ctl01$, so the update can post
            // that row's fields under their real names.
            string row = Regex.Match(editing.Html, @"name=""([^""]*PicClassList\$ctl\d+\$)ClassName""").Groups[1].Value;
            Page saved = admin.Post(editing, "UpdateBt", row + "ClassName", "新车间", row + "FileName", "pic13plant");
            Assert.Contains("分类编辑成功", saved.Html);
            // Looking the row up by the new file name checks that FileName was saved as well as
            // ClassName.
            Assert.Equal("新车间", site.Scalar("SELECT ClassName FROM picClass WHERE FileName='pic13plant'"));
        }

        [Fact]
        public void AClassThatStillHoldsPicturesIsNotDeleted()
        {
            int menu = EnterChannel("pic13del");
            // Inserted straight into the database under the root class and then given one picture,
            // so the page finds the class not empty.
            int full = site.Execute("INSERT INTO picClass (ParentId, ClassName, FileName, MenuId, SiteLanguage) VALUES (?, '样品', 'pic13full', ?, 1)", RootClass(menu), menu);
            int picture = site.Execute("INSERT INTO pic (PicClassId, Title, MenuId, SiteLanguage) VALUES (?, '样品图', ?, 1)", full, menu);

            // The delete is refused while the class holds a picture, and the count of 1 shows
            // nothing was removed.
            Page refused = admin.Post(admin.Get("admin/PicClass.aspx"), "btnDelete", "chkDelete", "on");
            Assert.Contains("此分类中存在图文，请先清空分类中图文", refused.Html);
            Assert.Equal(1, Convert.ToInt32(site.Scalar("SELECT COUNT(*) FROM picClass WHERE PicClassId=?", full)));

            // Once the picture row is gone the same delete succeeds, and the count of 0 shows the
            // class row itself is removed, not just flagged.
            site.Execute("DELETE FROM pic WHERE PicId=?", picture);
            Page deleted = admin.Post(admin.Get("admin/PicClass.aspx"), "btnDelete", "chkDelete", "on");
            Assert.Contains("分类删除成功", deleted.Html);
            Assert.Equal(0, Convert.ToInt32(site.Scalar("SELECT COUNT(*) FROM picClass WHERE PicClassId=?", full)));
        }

        [Fact]
        public void APictureIsUploadedAndShowsOnTheHomePage()
        {
            int menu = EnterChannel("pic13add");
            Page form = admin.Get("admin/Pic.aspx?menuId=" + menu);
            // The form must be multipart for the file inputs to reach the server.
            Assert.Contains("enctype=\"multipart/form-data\"", form.Html);
            byte[] small = UploadChannels.Image(ImageFormat.Png, Color.Red);
            byte[] big = UploadChannels.Image(ImageFormat.Gif, Color.Blue);

            // The small image is real PNG data under a .txt name, so the refusal comes from the
            // file name's extension alone; no pic row is written.
            Page wrongType = admin.PostFiles(form, "Add", UploadChannels.Files("PicSmall", "small13.txt", small, "PicBig", "big13.gif", big), "PicTitle", "厂房");
            Assert.Contains("小图格式错误，合法格式：.jpg|.gif|.png|.bmp", wrongType.Html);
            Assert.Equal(0, Convert.ToInt32(site.Scalar("SELECT COUNT(*) FROM pic WHERE MenuId=?", menu)));

            // The original form page is posted again rather than the refused one.
            Page added = admin.PostFiles(form, "Add", UploadChannels.Files("PicSmall", "small13.png", small, "PicBig", "big13.gif", big),
                "PicTitle", "厂房", "PicShortContent", "新厂房外景", "tb_KeyWords", "厂房", "PicContent", "<p>厂房内景</p>");
            Assert.Contains("图文添加成功", added.Html);
            DataRow row = site.Query("SELECT * FROM pic WHERE MenuId=?", menu).Rows[0];
            // No class was chosen, so the picture goes to the root class.
            Assert.Equal(RootClass(menu), Convert.ToInt32(row["PicClassId"]));
            Assert.Equal("<p>厂房内景</p>", row["PicContent"]);
            Assert.Equal("厂房", row["KeyWords"]);
            string smallPath = (string)row["PicPathSmall"];
            // Uploads are stored under ~/upload/<menu>/Small or Big with a 32-digit hex name that
            // keeps the uploaded extension. For menu 5 this gives ~/upload/5/Small/, then 32 hex
            // digits and .png.
            Assert.Matches("^~/upload/" + menu + "/Small/[0-9a-f]{32}\\.png$", smallPath);
            Assert.Matches("^~/upload/" + menu + "/Big/[0-9a-f]{32}\\.gif$", (string)row["PicPathBig"]);
            // UploadChannels.File turns the stored ~ path into a path on disk, whose bytes must
            // equal the uploaded GIF.
            Assert.Equal(big, File.ReadAllBytes(UploadChannels.File(site, (string)row["PicPathBig"])));

            Page home = new Browser(site).Get("Index.aspx");
            // Substring(1) drops the leading ~, giving the /upload/... form the home page prints.
            // Substring(2) drops ~/ so an anonymous browser can fetch the file itself.
            Assert.Contains("<img src='" + smallPath.Substring(1) + "'", home.Html);
            Assert.Contains("alt='厂房'", home.Html);
            Assert.Equal(small, new Browser(site).GetBytes(smallPath.Substring(2)));
            // The detail page must show the HTML content unescaped and refer to the big image.
            Page detail = new Browser(site).Get("PicDetail.aspx?Id=" + row["PicId"] + "&FileName=pic13add&Language=1");
            Assert.Contains("<p>厂房内景</p>", detail.Html);
            Assert.Contains(((string)row["PicPathBig"]).Substring(2), detail.Html);
        }

        [Fact]
        public void PicturesAreListedSearchedAndDeleted()
        {
            int menu = EnterChannel("pic13list");
            site.Execute("INSERT INTO pic (PicClassId, Title, MenuId, SiteLanguage) VALUES (?, '车间一角', ?, 1)", RootClass(menu), menu);
            site.Execute("INSERT INTO pic (PicClassId, Title, MenuId, SiteLanguage) VALUES (?, '仓库全景', ?, 1)", RootClass(menu), menu);

            // PicList.aspx also takes no menu id and lists the entered channel's pictures.
            Page list = admin.Get("admin/PicList.aspx");
            Assert.Contains("车间一角", list.Html);
            Page found = admin.Post(list, "Search", "PicTitle", "仓库");
            Assert.Contains("仓库全景", found.Html);
            Assert.DoesNotContain("车间一角", found.Html);

            // Posting from the search result means only 仓库全景's box is on the form, so only it is
            // removed; the one row left must be 车间一角.
            Page deleted = admin.Post(found, "btnDelete", "chkDelete", "on");
            Assert.Contains("图文删除成功", deleted.Html);
            Assert.Equal("车间一角", site.Scalar("SELECT Title FROM pic WHERE MenuId=?", menu));
        }

        [Fact]
        public void AnEditKeepsTheImagesUntilNewOnesCome()
        {
            int menu = EnterChannel("pic13edit");
            // The stored image paths need not point at real files; they only show whether an edit
            // changes them.
            int picture = site.Execute("INSERT INTO pic (PicClassId, Title, PicPathSmall, PicPathBig, MenuId, SiteLanguage) VALUES (?, '旧标题', '~/upload/old/s.png', '~/upload/old/b.png', ?, 1)", RootClass(menu), menu);

            Page form = admin.Get("admin/PicEdit.aspx?PicId=" + picture);
            Assert.Contains("value=\"旧标题\"", form.Html);
            // An empty file set changes the title and leaves both image paths as they were.
            Page kept = admin.PostFiles(form, "Edit", UploadChannels.Files(), "PicTitle", "新标题");
            Assert.Contains("图文更新成功", kept.Html);
            DataRow row = site.Query("SELECT * FROM pic WHERE PicId=?", picture).Rows[0];
            Assert.Equal("新标题", row["Title"]);
            Assert.Equal("~/upload/old/s.png", row["PicPathSmall"]);

            // A big image named .exe is refused.
            Page wrongType = admin.PostFiles(kept, "Edit", UploadChannels.Files("PicBig", "big13.exe", new byte[] { 1 }));
            Assert.Contains("大图格式错误", wrongType.Html);
            // A valid PNG then replaces only PicPathBig; PicPathSmall stays as it was.
            admin.PostFiles(kept, "Edit", UploadChannels.Files("PicBig", "big13.png", UploadChannels.Image(ImageFormat.Png, Color.Green)));
            row = site.Query("SELECT * FROM pic WHERE PicId=?", picture).Rows[0];
            Assert.Equal("~/upload/old/s.png", row["PicPathSmall"]);
            Assert.Matches("^~/upload/" + menu + "/Big/[0-9a-f]{32}\\.png$", (string)row["PicPathBig"]);
        }
    }
}
