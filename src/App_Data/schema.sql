-- The site's database (an Access database on Windows, reached through OLE DB). On this machine the
-- Jet stand-in in stubs/OleDb reads it as SQLite: start.sh makes flash.mdb from this file when missing.
-- Yes/No columns are BIT, Date/Time columns DATETIME.
CREATE TABLE Site_Info (id INTEGER PRIMARY KEY, forum TEXT, url TEXT, mapptitle TEXT, title TEXT, keys TEXT, des TEXT,
  corp TEXT, bian TEXT, webemail TEXT, announce TEXT, countjs TEXT, allowupd BIT DEFAULT 1, allowreg BIT DEFAULT 1, isstatic BIT DEFAULT 0,
  aboutus TEXT, contactus TEXT, mapp TEXT, adv TEXT, law TEXT,
  top TEXT, head TEXT, category TEXT, search TEXT, links TEXT, foot TEXT,
  tophtml TEXT, headhtml TEXT, categoryhtml TEXT, searchhtml TEXT, linkshtml TEXT, foothtml TEXT);
CREATE TABLE k_Category (id INTEGER PRIMARY KEY, name TEXT, keys TEXT, des TEXT, odx INT DEFAULT 0);
CREATE TABLE k_Type (id INTEGER PRIMARY KEY, kid INT, name TEXT, des TEXT, odx INT DEFAULT 0);
CREATE TABLE k_FileData (id INTEGER PRIMARY KEY, kid INT DEFAULT 0, sid INT DEFAULT 0, title TEXT, name TEXT, keys TEXT, pre TEXT,
  ubb TEXT, ubbhtml TEXT, url TEXT, url1 TEXT, atime DATETIME DEFAULT (datetime('now','localtime')), utime DATETIME DEFAULT (datetime('now','localtime')),
  ircmd INT DEFAULT 0, odx INT DEFAULT 0, see INT DEFAULT 0, score INT DEFAULT 0, del BIT DEFAULT 0, disabled BIT DEFAULT 0, cre INT DEFAULT 0);
CREATE TABLE k_hotKeys (id INTEGER PRIMARY KEY, keys TEXT, recmd TEXT, hot TEXT, hot1 TEXT, keyshtml TEXT, recmdhtml TEXT, hothtml TEXT, hot1html TEXT);
CREATE TABLE K_Links (id INTEGER PRIMARY KEY, title TEXT, url TEXT, pic TEXT, ispic BIT DEFAULT 0, odx INT DEFAULT 0);
CREATE TABLE k_IRCmd (id INTEGER PRIMARY KEY, title TEXT, keys TEXT, des TEXT, ids TEXT, filename TEXT,
  utime DATETIME DEFAULT (datetime('now','localtime')), cre INT DEFAULT 0);
CREATE TABLE Nav_Account (id INTEGER PRIMARY KEY, username TEXT, password TEXT, lgtimes INT DEFAULT 0, lastip TEXT, lasttime DATETIME);
CREATE TABLE Sys_Ip_Error (id INTEGER PRIMARY KEY, ip TEXT, Errcount INT DEFAULT 0, dtime INT);
CREATE TABLE Site_Cre (id INTEGER PRIMARY KEY, kid INT DEFAULT 0, kpage INT DEFAULT 0);
CREATE TABLE account (id INTEGER PRIMARY KEY, username TEXT, gid INT);
CREATE TABLE Act_Group (gid INTEGER PRIMARY KEY, name TEXT, allowupd BIT DEFAULT 0);
CREATE TABLE Act_Pic_Group (id INTEGER PRIMARY KEY, uname TEXT, name TEXT);
CREATE TABLE UpdateFiles (id INTEGER PRIMARY KEY, type TEXT, path TEXT, filename TEXT, fileext TEXT, filesize TEXT, uname TEXT,
  picgroup INT, des TEXT, addtime DATETIME DEFAULT (datetime('now','localtime')));

INSERT INTO Site_Info (forum, url, mapptitle, title, keys, des, corp, bian, webemail, announce, countjs,
  aboutus, contactus, mapp, adv, law, top, head, search, links, foot, tophtml, headhtml, searchhtml, linkshtml, foothtml)
VALUES ('kling', 'http://127.0.0.1:8080/', '动漫下载', '动漫下载站', '动漫,下载', '最新的动漫文件下载', '示例工作室', '备案号', 'webmaster@site.example', '欢迎光临', '',
  '[b]关于我们[/b]', '联系我们', '网站地图', '广告合作', '法律声明',
  '<div id="top"><a href="/">首页</a> | <a href="/IRCmd/list/update.shtml">每日更新</a></div>',
  '<div id="head"><h1>$name</h1><asp:Repeater ID="rphead" runat="server"><ItemTemplate><a href="/DL/getcls.aspx?id=<%# Eval("id") %>"><%# Eval("name") %></a> </ItemTemplate></asp:Repeater></div>',
  '<div id="search">$announce</div>',
  '<div id="links"><asp:Repeater ID="rplinks1" runat="server"><ItemTemplate><a href="<%# Eval("url") %>"><img src="<%# Eval("pic") %>" alt="<%# Eval("title") %>"/></a> </ItemTemplate></asp:Repeater><br/><asp:Repeater ID="rplinks" runat="server"><ItemTemplate><a href="<%# Eval("url") %>"><%# Eval("title") %></a> </ItemTemplate></asp:Repeater></div>',
  '<div id="foot"><a href="/IRCmd/list/aboutus.shtml">关于我们</a> | <a href="/IRCmd/list/contactus.shtml">联系我们</a> | <a href="/IRCmd/list/mapp.shtml">网站地图</a> | <a href="/IRCmd/list/adv.shtml">广告合作</a> | <a href="/IRCmd/list/law.shtml">法律声明</a><br/>$bian $email</div>',
  '<div id="top"><a href="/index.shtml">首页</a> | <a href="/IRCmd/list/update.shtml">每日更新</a></div>',
  '<div id="head"><h1>$name</h1><asp:Repeater ID="rphead" runat="server"><ItemTemplate><a href="/dl/class_<%# Eval("id") %>_1.shtml"><%# Eval("name") %></a> </ItemTemplate></asp:Repeater></div>',
  '<div id="search">$announce</div>',
  '<div id="links"><asp:Repeater ID="rplinks1" runat="server"><ItemTemplate><a href="<%# Eval("url") %>"><img src="<%# Eval("pic") %>" alt="<%# Eval("title") %>"/></a> </ItemTemplate></asp:Repeater><br/><asp:Repeater ID="rplinks" runat="server"><ItemTemplate><a href="<%# Eval("url") %>"><%# Eval("title") %></a> </ItemTemplate></asp:Repeater></div>',
  '<div id="foot"><a href="/IRCmd/list/aboutus.shtml">关于我们</a> | <a href="/IRCmd/list/contactus.shtml">联系我们</a> | <a href="/IRCmd/list/mapp.shtml">网站地图</a> | <a href="/IRCmd/list/adv.shtml">广告合作</a> | <a href="/IRCmd/list/law.shtml">法律声明</a><br/>$bian $email</div>');
INSERT INTO k_hotKeys (id, keys, recmd, hot, hot1, keyshtml, recmdhtml, hothtml, hot1html) VALUES (1,
  '<div id="hotkeys">热门搜索：动漫 下载</div>',
  '<div id="recmd">推荐：<asp:Repeater ID="rp" runat="server"><ItemTemplate><a href="/DL/FList.aspx?id=<%# Eval("id") %>"><%# Eval("title") %></a> </ItemTemplate></asp:Repeater></div>',
  '<div id="hot">热门：<asp:Repeater ID="rp" runat="server"><ItemTemplate><a href="/DL/FList.aspx?id=<%# Eval("id") %>"><%# Eval("title") %></a> </ItemTemplate></asp:Repeater></div>',
  '<div id="hot1"><asp:Repeater ID="rp" runat="server"><ItemTemplate><a href="/DL/FList.aspx?id=<%# Eval("id") %>"><%# Eval("title") %></a> </ItemTemplate></asp:Repeater><asp:Repeater ID="rp1" runat="server"><ItemTemplate><a href="/DL/FList.aspx?id=<%# Eval("id") %>"><%# Eval("title") %></a> </ItemTemplate></asp:Repeater><asp:Repeater ID="rp2" runat="server"><ItemTemplate><a href="/DL/FList.aspx?id=<%# Eval("id") %>"><%# Eval("title") %></a> </ItemTemplate></asp:Repeater><asp:Repeater ID="rp3" runat="server"><ItemTemplate><a href="/DL/FList.aspx?id=<%# Eval("id") %>"><%# Eval("title") %></a> </ItemTemplate></asp:Repeater></div>',
  '', '', '', '');
INSERT INTO Site_Cre (id, kid, kpage) VALUES (1, 0, 0);
INSERT INTO Nav_Account (id, username, password) VALUES (1, 'admin', 'admin');
INSERT INTO Act_Group (gid, name, allowupd) VALUES (1, '会员', 1);
INSERT INTO account (id, username, gid) VALUES (1, 'member', 1);
INSERT INTO Act_Pic_Group (id, uname, name) VALUES (1, 'member', '我的相册');
