-- Database of the site: tables, the saved queries (as views) and the seed rows the code assumes.
-- The site reaches it through its Access provider and the Jet stand-in (stubs/OleDb), which keeps
-- it in an SQLite file; the start command creates that file from this script when it is missing.
-- Declared types follow the code's IDb type strings: INT (Int32), BIT (Yes/No), DATETIME,
-- MONEY (Currency), NVARCHAR(n) and NTEXT (text). Names are case-insensitive, so the spellings
-- the code uses ("articleClass"/"ArticleClass", ...) reach the same table.

-- ---------------------------------------------------------------------
-- Administration / accounts
-- ---------------------------------------------------------------------
CREATE TABLE manager (
    ManagerId      INTEGER PRIMARY KEY AUTOINCREMENT,
    ManagerName    NVARCHAR(32)  NOT NULL,
    Password       NVARCHAR(32)  NOT NULL,              -- WebsiteData.Function.MD5(...) (missing assembly)
    PenName        NVARCHAR(32)  NOT NULL DEFAULT '',
    AddTime        DATETIME      NOT NULL DEFAULT (datetime('now','localtime')),
    UpTime         DATETIME      NOT NULL DEFAULT (datetime('now','localtime')),
    LoginTime      DATETIME      NOT NULL DEFAULT (datetime('now','localtime')),
    LastLoginTime  DATETIME      NOT NULL DEFAULT (datetime('now','localtime')),
    LoginIP        NVARCHAR(32)  NOT NULL DEFAULT '',
    LastLoginIP    NVARCHAR(32)  NOT NULL DEFAULT '',
    LoginCount     INT           NOT NULL DEFAULT 0
);
CREATE UNIQUE INDEX ux_manager_name ON manager (ManagerName);

CREATE TABLE log (
    LogId          INTEGER PRIMARY KEY AUTOINCREMENT,
    ManagerName    NVARCHAR(32)  NOT NULL DEFAULT '',
    Url            NVARCHAR(255) NOT NULL DEFAULT '',
    Info           NVARCHAR(255) NOT NULL DEFAULT '',
    AddTime        DATETIME      NOT NULL DEFAULT (datetime('now','localtime')),
    AddIp          NVARCHAR(32)  NOT NULL DEFAULT ''
);

CREATE TABLE MemberGroup (
    Id             INTEGER PRIMARY KEY AUTOINCREMENT,
    GroupName      NVARCHAR(32)  NOT NULL,
    SiteLanguage   INT           NOT NULL
);

CREATE TABLE member (
    MemberId       INTEGER PRIMARY KEY AUTOINCREMENT,
    MemberName     NVARCHAR(32)  NOT NULL,
    Password       NVARCHAR(32)  NOT NULL,              -- WebsiteData.Function.MD5(...)
    FullName       NVARCHAR(32)  NOT NULL DEFAULT '',
    Sex            BIT           NOT NULL DEFAULT 1,    -- 'true' = man, 'false' = woman
    Email          NVARCHAR(50)  NOT NULL DEFAULT '',
    Tel            NVARCHAR(32)  NOT NULL DEFAULT '',
    Fax            NVARCHAR(32)  NOT NULL DEFAULT '',
    Address        NVARCHAR(100) NOT NULL DEFAULT '',
    QQ             NVARCHAR(32)  NOT NULL DEFAULT '',
    Msn            NVARCHAR(50)  NOT NULL DEFAULT '',
    RegIp          NVARCHAR(32)  NOT NULL DEFAULT '',
    RegTime        DATETIME      NOT NULL DEFAULT (datetime('now','localtime')),
    SiteLanguage   INT           NOT NULL,
    MemberGroup    INT           NOT NULL DEFAULT -1,   -- MemberGroup.Id, -1 = none (Register.ascx.cs:105)
    Question       NVARCHAR(100) NOT NULL DEFAULT '',
    Answer         NVARCHAR(100) NOT NULL DEFAULT ''
);
CREATE UNIQUE INDEX ux_member_name ON member (MemberName);

-- login table used only by Controls/MemberLogin.ascx.cs (a second, conflicting
-- MemberLogin class exists in Controls/MemberLogin.cs)
CREATE TABLE groupTable (
    GroupId         INT           NOT NULL,             -- inserted explicitly, not an AutoNumber
    GroupName       NVARCHAR(32)  NOT NULL,
    Password        NVARCHAR(32)  NOT NULL DEFAULT '',  -- MD5 upper-case hex, unsalted
    DeployLevel     NVARCHAR(32)  NOT NULL DEFAULT '',
    AddTime         DATETIME      NULL DEFAULT (datetime('now','localtime')),
    CheckInTime     DATETIME      NULL,
    CheckOutTime    DATETIME      NULL,
    ExpireDate      DATETIME      NULL,
    LastCheckInTime DATETIME      NULL,
    StartTime       DATETIME      NULL
);

-- ---------------------------------------------------------------------
-- Channels (menu) and content classes
-- ---------------------------------------------------------------------
CREATE TABLE menu (
    MenuId         INTEGER PRIMARY KEY AUTOINCREMENT,
    MenuName       NVARCHAR(32)  NOT NULL,
    FileName       NVARCHAR(32)  NOT NULL,
    Location       INT           NOT NULL DEFAULT 0,    -- 0 main, 1 top, 2 bottom
    Attributer     INT           NOT NULL,              -- 1 page,2 news,3 pictures,4 products,5 messages,901 external link
    Href           NVARCHAR(150) NOT NULL DEFAULT '',
    Show           BIT           NOT NULL DEFAULT 1,
    Target         NVARCHAR(32)  NOT NULL DEFAULT '_self',
    LimitGruop     NVARCHAR(32)  NOT NULL DEFAULT '',   -- sic; "_id_id" list of MemberGroup.Id
    SiteLanguage   INT           NOT NULL,
    ShowMiddle     BIT           NOT NULL DEFAULT 0,
    IsMapShow      INT           NOT NULL DEFAULT 0,    -- 0 = shown in site map
    IsLeft         INT           NOT NULL DEFAULT 0,    -- 0 = menu, 1 = side navigation
    UpTime         DATETIME      NULL,
    OrderId        INT           NOT NULL DEFAULT 0
);

CREATE TABLE articleClass (
    ArticleClassId INTEGER PRIMARY KEY AUTOINCREMENT,
    ParentId       INT           NOT NULL DEFAULT 0,    -- 0 = root class of the menu
    ClassName      NVARCHAR(32)  NOT NULL,
    FileName       NVARCHAR(32)  NOT NULL,
    MenuId         INT           NOT NULL,
    SiteLanguage   INT           NOT NULL,
    LimitGruop     NVARCHAR(32)  NOT NULL DEFAULT '',
    OrderId        INT           NOT NULL DEFAULT 0
);

CREATE TABLE picClass (
    PicClassId     INTEGER PRIMARY KEY AUTOINCREMENT,
    ParentId       INT           NOT NULL DEFAULT 0,
    ClassName      NVARCHAR(32)  NOT NULL,
    FileName       NVARCHAR(32)  NOT NULL,
    MenuId         INT           NOT NULL,
    SiteLanguage   INT           NOT NULL,
    LimitGruop     NVARCHAR(32)  NOT NULL DEFAULT '',
    OrderId        INT           NOT NULL DEFAULT 0
);

CREATE TABLE productClass (
    ProductClassId INTEGER PRIMARY KEY AUTOINCREMENT,
    ParentId       INT           NOT NULL DEFAULT 0,
    ClassName      NVARCHAR(32)  NOT NULL,
    FileName       NVARCHAR(32)  NOT NULL,
    MenuId         INT           NOT NULL,
    SiteLanguage   INT           NOT NULL,
    LimitGruop     NVARCHAR(32)  NOT NULL DEFAULT '',
    OrderId        INT           NOT NULL DEFAULT 0,
    DeleteClass    BIT           NOT NULL DEFAULT 0     -- soft delete
);

CREATE TABLE singlePage (
    SinglePageId   INTEGER PRIMARY KEY AUTOINCREMENT,
    ParentId       INT           NOT NULL DEFAULT 0,
    Title          NVARCHAR(32)  NOT NULL,
    FileName       NVARCHAR(32)  NOT NULL,
    PageContent    NTEXT         NOT NULL DEFAULT '',
    MenuId         INT           NOT NULL,
    SiteLanguage   INT           NOT NULL,
    LimitGruop     NVARCHAR(32)  NOT NULL DEFAULT '',
    OrderId        INT           NOT NULL DEFAULT 0
);

-- ---------------------------------------------------------------------
-- Content
-- ---------------------------------------------------------------------
CREATE TABLE article (
    ArticleId      INTEGER PRIMARY KEY AUTOINCREMENT,
    ArticleClassId INT           NOT NULL,
    Title          NVARCHAR(32)  NOT NULL,
    Author         NVARCHAR(32)  NOT NULL DEFAULT '',
    ArticleContent NTEXT         NOT NULL DEFAULT '',
    MenuId         INT           NOT NULL,
    AddTime        DATETIME      NOT NULL DEFAULT (datetime('now','localtime')),
    SiteLanguage   INT           NULL,                  -- not set by admin/ArticleEditInsert.aspx.cs:257
    PreviousPage   INT           NOT NULL DEFAULT 0,    -- 0 = first page, else ArticleId of previous page
    Intro          NTEXT         NOT NULL DEFAULT '',
    IsTop          INT           NOT NULL DEFAULT 0,
    IsNew          INT           NOT NULL DEFAULT 0,
    KeyWords       NTEXT         NOT NULL DEFAULT ''
);

CREATE TABLE pic (
    PicId           INTEGER PRIMARY KEY AUTOINCREMENT,
    PicClassId      INT           NOT NULL,
    Title           NVARCHAR(50)  NOT NULL,
    PicPathSmall    NVARCHAR(255) NOT NULL DEFAULT '',
    PicPathBig      NVARCHAR(255) NOT NULL DEFAULT '',
    PicShortContent NVARCHAR(300) NOT NULL DEFAULT '',  -- >255: MEMO in Access
    PicContent      NTEXT         NOT NULL DEFAULT '',
    MenuId          INT           NOT NULL,
    AddTime         DATETIME      NOT NULL DEFAULT (datetime('now','localtime')),
    SiteLanguage    INT           NOT NULL,
    KeyWords        NTEXT         NOT NULL DEFAULT ''
);
-- the .mdb's enforced pic→picClass relationship: a class that still holds pictures can't be deleted
CREATE TRIGGER picClass_holds_pics BEFORE DELETE ON picClass
WHEN EXISTS (SELECT 1 FROM pic WHERE PicClassId = OLD.PicClassId)
BEGIN SELECT RAISE(ABORT, 'the class still holds pictures'); END;

CREATE TABLE ProductConfig (
    ProductConfigId INTEGER PRIMARY KEY AUTOINCREMENT,
    MenuId          INT           NOT NULL,
    AttributeNum    INT           NOT NULL DEFAULT 0,
    Attribute0      NVARCHAR(255) NOT NULL DEFAULT '',
    Attribute1      NVARCHAR(255) NOT NULL DEFAULT '',
    Attribute2      NVARCHAR(255) NOT NULL DEFAULT '',
    Attribute3      NVARCHAR(255) NOT NULL DEFAULT '',
    Attribute4      NVARCHAR(255) NOT NULL DEFAULT '',
    Attribute5      NVARCHAR(255) NOT NULL DEFAULT '',
    Attribute6      NVARCHAR(255) NOT NULL DEFAULT '',
    Attribute7      NVARCHAR(255) NOT NULL DEFAULT '',
    Attribute8      NVARCHAR(255) NOT NULL DEFAULT '',
    Attribute9      NVARCHAR(255) NOT NULL DEFAULT '',
    Attribute10     NVARCHAR(255) NOT NULL DEFAULT '',
    Attribute11     NVARCHAR(255) NOT NULL DEFAULT '',
    Attribute12     NVARCHAR(255) NOT NULL DEFAULT '',
    Attribute13     NVARCHAR(255) NOT NULL DEFAULT '',
    Attribute14     NVARCHAR(255) NOT NULL DEFAULT ''
);

CREATE TABLE product (
    ProductId           INTEGER PRIMARY KEY AUTOINCREMENT,
    ProductClassId      INT           NOT NULL,
    ProductName         NVARCHAR(32)  NOT NULL,
    ProductNumber       NVARCHAR(32)  NOT NULL DEFAULT '',
    Price               MONEY         NOT NULL DEFAULT 0,
    PicPathSmall        NVARCHAR(255) NOT NULL DEFAULT '',
    PicPathBig          NVARCHAR(255) NOT NULL DEFAULT '',
    ProductShortContent NVARCHAR(200) NOT NULL DEFAULT '',
    ProductContent      NTEXT         NOT NULL DEFAULT '',
    Attribute0          NVARCHAR(255) NOT NULL DEFAULT ' ',
    Attribute1          NVARCHAR(255) NOT NULL DEFAULT ' ',
    Attribute2          NVARCHAR(255) NOT NULL DEFAULT ' ',
    Attribute3          NVARCHAR(255) NOT NULL DEFAULT ' ',
    Attribute4          NVARCHAR(255) NOT NULL DEFAULT ' ',
    Attribute5          NVARCHAR(255) NOT NULL DEFAULT ' ',
    Attribute6          NVARCHAR(255) NOT NULL DEFAULT ' ',
    Attribute7          NVARCHAR(255) NOT NULL DEFAULT ' ',
    Attribute8          NVARCHAR(255) NOT NULL DEFAULT ' ',
    Attribute9          NVARCHAR(255) NOT NULL DEFAULT ' ',
    Attribute10         NVARCHAR(255) NOT NULL DEFAULT ' ',
    Attribute11         NVARCHAR(255) NOT NULL DEFAULT ' ',
    Attribute12         NVARCHAR(255) NOT NULL DEFAULT ' ',
    Attribute13         NVARCHAR(255) NOT NULL DEFAULT ' ',
    Attribute14         NVARCHAR(255) NOT NULL DEFAULT ' ',
    MenuId              INT           NOT NULL,
    AddTime             DATETIME      NOT NULL DEFAULT (datetime('now','localtime')),
    SiteLanguage        INT           NOT NULL,
    KeyWords            NTEXT         NOT NULL DEFAULT '',
    [Delete]            BIT           NOT NULL DEFAULT 0  -- soft delete; reserved word, the code uses it UNBRACKETED
);

-- ---------------------------------------------------------------------
-- Guest book / feedback
-- ---------------------------------------------------------------------
CREATE TABLE messageConfig (
    MessageConfigId       INTEGER PRIMARY KEY AUTOINCREMENT,
    MenuId                INT           NOT NULL,
    MenuName              NVARCHAR(32)  NOT NULL,
    FileName              NVARCHAR(32)  NOT NULL,
    SiteLanguage          INT           NOT NULL,
    LimitGruop            NVARCHAR(32)  NOT NULL DEFAULT '',
    FieldNum              INT           NOT NULL DEFAULT 0,
    Secrecy               INT           NOT NULL DEFAULT 0,  -- 0 public, 1 audited only, 2 hidden
    Field0  NVARCHAR(255) NOT NULL DEFAULT '', Field1  NVARCHAR(255) NOT NULL DEFAULT '',
    Field2  NVARCHAR(255) NOT NULL DEFAULT '', Field3  NVARCHAR(255) NOT NULL DEFAULT '',
    Field4  NVARCHAR(255) NOT NULL DEFAULT '', Field5  NVARCHAR(255) NOT NULL DEFAULT '',
    Field6  NVARCHAR(255) NOT NULL DEFAULT '', Field7  NVARCHAR(255) NOT NULL DEFAULT '',
    Field8  NVARCHAR(255) NOT NULL DEFAULT '', Field9  NVARCHAR(255) NOT NULL DEFAULT '',
    Field10 NVARCHAR(255) NOT NULL DEFAULT '', Field11 NVARCHAR(255) NOT NULL DEFAULT '',
    Field12 NVARCHAR(255) NOT NULL DEFAULT '', Field13 NVARCHAR(255) NOT NULL DEFAULT '',
    Field14 NVARCHAR(255) NOT NULL DEFAULT '',
    Required0  BIT NOT NULL DEFAULT 0, Required1  BIT NOT NULL DEFAULT 0,
    Required2  BIT NOT NULL DEFAULT 0, Required3  BIT NOT NULL DEFAULT 0,
    Required4  BIT NOT NULL DEFAULT 0, Required5  BIT NOT NULL DEFAULT 0,
    Required6  BIT NOT NULL DEFAULT 0, Required7  BIT NOT NULL DEFAULT 0,
    Required8  BIT NOT NULL DEFAULT 0, Required9  BIT NOT NULL DEFAULT 0,
    Required10 BIT NOT NULL DEFAULT 0, Required11 BIT NOT NULL DEFAULT 0,
    Required12 BIT NOT NULL DEFAULT 0, Required13 BIT NOT NULL DEFAULT 0,
    Required14 BIT NOT NULL DEFAULT 0,
    RegularExpression0  NVARCHAR(255) NOT NULL DEFAULT '', RegularExpression1  NVARCHAR(255) NOT NULL DEFAULT '',
    RegularExpression2  NVARCHAR(255) NOT NULL DEFAULT '', RegularExpression3  NVARCHAR(255) NOT NULL DEFAULT '',
    RegularExpression4  NVARCHAR(255) NOT NULL DEFAULT '', RegularExpression5  NVARCHAR(255) NOT NULL DEFAULT '',
    RegularExpression6  NVARCHAR(255) NOT NULL DEFAULT '', RegularExpression7  NVARCHAR(255) NOT NULL DEFAULT '',
    RegularExpression8  NVARCHAR(255) NOT NULL DEFAULT '', RegularExpression9  NVARCHAR(255) NOT NULL DEFAULT '',
    RegularExpression10 NVARCHAR(255) NOT NULL DEFAULT '', RegularExpression11 NVARCHAR(255) NOT NULL DEFAULT '',
    RegularExpression12 NVARCHAR(255) NOT NULL DEFAULT '', RegularExpression13 NVARCHAR(255) NOT NULL DEFAULT '',
    RegularExpression14 NVARCHAR(255) NOT NULL DEFAULT '',
    RegularExpressionMsg0  NVARCHAR(255) NOT NULL DEFAULT '', RegularExpressionMsg1  NVARCHAR(255) NOT NULL DEFAULT '',
    RegularExpressionMsg2  NVARCHAR(255) NOT NULL DEFAULT '', RegularExpressionMsg3  NVARCHAR(255) NOT NULL DEFAULT '',
    RegularExpressionMsg4  NVARCHAR(255) NOT NULL DEFAULT '', RegularExpressionMsg5  NVARCHAR(255) NOT NULL DEFAULT '',
    RegularExpressionMsg6  NVARCHAR(255) NOT NULL DEFAULT '', RegularExpressionMsg7  NVARCHAR(255) NOT NULL DEFAULT '',
    RegularExpressionMsg8  NVARCHAR(255) NOT NULL DEFAULT '', RegularExpressionMsg9  NVARCHAR(255) NOT NULL DEFAULT '',
    RegularExpressionMsg10 NVARCHAR(255) NOT NULL DEFAULT '', RegularExpressionMsg11 NVARCHAR(255) NOT NULL DEFAULT '',
    RegularExpressionMsg12 NVARCHAR(255) NOT NULL DEFAULT '', RegularExpressionMsg13 NVARCHAR(255) NOT NULL DEFAULT '',
    RegularExpressionMsg14 NVARCHAR(255) NOT NULL DEFAULT ''
);

CREATE TABLE message (
    MessageId      INTEGER PRIMARY KEY AUTOINCREMENT,
    MenuId         INT           NOT NULL,
    MemberId       INT           NOT NULL DEFAULT 0,    -- 0 = guest
    Title          NVARCHAR(255) NOT NULL DEFAULT '',
    MessageContent NTEXT         NOT NULL DEFAULT '',
    AddTime        DATETIME      NOT NULL DEFAULT (datetime('now','localtime')),
    AddIp          NVARCHAR(50)  NOT NULL DEFAULT '',
    Answer         NTEXT         NOT NULL DEFAULT '',
    AnswerTime     DATETIME      NULL,
    IsAuditing     BIT           NOT NULL DEFAULT 0,
    IsAnswer       BIT           NOT NULL DEFAULT 0,
    Field0  NVARCHAR(255) NOT NULL DEFAULT '', Field1  NVARCHAR(255) NOT NULL DEFAULT '',
    Field2  NVARCHAR(255) NOT NULL DEFAULT '', Field3  NVARCHAR(255) NOT NULL DEFAULT '',
    Field4  NVARCHAR(255) NOT NULL DEFAULT '', Field5  NVARCHAR(255) NOT NULL DEFAULT '',
    Field6  NVARCHAR(255) NOT NULL DEFAULT '', Field7  NVARCHAR(255) NOT NULL DEFAULT '',
    Field8  NVARCHAR(255) NOT NULL DEFAULT '', Field9  NVARCHAR(255) NOT NULL DEFAULT '',
    Field10 NVARCHAR(255) NOT NULL DEFAULT '', Field11 NVARCHAR(255) NOT NULL DEFAULT '',
    Field12 NVARCHAR(255) NOT NULL DEFAULT '', Field13 NVARCHAR(255) NOT NULL DEFAULT '',
    Field14 NVARCHAR(255) NOT NULL DEFAULT ''
);

-- ---------------------------------------------------------------------
-- Small modules
-- ---------------------------------------------------------------------
CREATE TABLE notice (
    NoticeId       INTEGER PRIMARY KEY AUTOINCREMENT,
    Title          NVARCHAR(32)  NOT NULL,
    NoticeContent  NTEXT         NOT NULL DEFAULT '',
    AddTime        DATETIME      NOT NULL DEFAULT (datetime('now','localtime')),
    SiteLanguage   INT           NOT NULL
);

CREATE TABLE vote (
    VoteId         INTEGER PRIMARY KEY AUTOINCREMENT,
    Title          NVARCHAR(32)  NOT NULL,
    VoteNum        INT           NOT NULL DEFAULT 0,
    Type           BIT           NOT NULL DEFAULT 0,    -- true = multiple choice
    Locked         BIT           NOT NULL DEFAULT 0,
    LabelStr       NTEXT         NOT NULL DEFAULT '',   -- '|' separated option labels
    ValueStr       NTEXT         NOT NULL DEFAULT '',   -- '|' separated integer counters
    SiteLanguage   INT           NOT NULL
);

CREATE TABLE friendLink (
    FriendLinkId       INTEGER PRIMARY KEY AUTOINCREMENT,
    Title              NVARCHAR(32)  NOT NULL DEFAULT '',
    Type               BIT           NOT NULL DEFAULT 0, -- true = logo link, false = text link
    Url                NVARCHAR(100) NOT NULL DEFAULT '',
    FriendLinkDescribe NVARCHAR(100) NOT NULL DEFAULT '',
    LogoPath           NVARCHAR(100) NOT NULL DEFAULT '',
    SiteLanguage       INT           NOT NULL,
    Auditing           INT           NOT NULL DEFAULT 0
);

CREATE TABLE SiteAd (
    ID             INTEGER PRIMARY KEY AUTOINCREMENT,
    Ad_Title       NVARCHAR(100) NOT NULL DEFAULT '',
    Ad_Text        NTEXT         NOT NULL DEFAULT '',
    Ad_Date        DATETIME      NOT NULL DEFAULT (datetime('now','localtime')),
    SiteLanguage   INT           NOT NULL
);

CREATE TABLE searchcategory (
    ID             INTEGER PRIMARY KEY AUTOINCREMENT,
    CategoryName   NVARCHAR(50)  NOT NULL,              -- MUST contain '(' (Controls/Search.ascx.cs:76)
    CategoryValue  NVARCHAR(50)  NOT NULL,
    IsShow         INT           NOT NULL DEFAULT 1,
    SiteLanguage   INT           NOT NULL
);

CREATE TABLE visitquantity (
    Count          INT           NOT NULL DEFAULT 0     -- single row, UPDATE ... WHERE 1=1
);

-- URL suffix table of the 003/004 projects (Maticsoft-style DAL)
CREATE TABLE Postfix (
    ID             INT           NOT NULL PRIMARY KEY,  -- NOT autonumber: DAL computes max(ID)+1
    PostfixName    NVARCHAR(50)  NOT NULL,
    IsUse          INT           NOT NULL DEFAULT 0
);

-- ---------------------------------------------------------------------
-- Shop
-- ---------------------------------------------------------------------
CREATE TABLE Delivery (
    DeliveryId      INTEGER PRIMARY KEY AUTOINCREMENT,
    DeliveryName    NVARCHAR(32)  NOT NULL,
    DeliveryMoney   MONEY         NOT NULL DEFAULT 0,
    DeliveryContent NTEXT         NOT NULL DEFAULT '',
    MenuId          INT           NULL,
    SiteLanguage    INT           NOT NULL,
    DeliveryIsShow  BIT           NOT NULL DEFAULT 1,
    DInterface      NVARCHAR(32)  NOT NULL DEFAULT '',
    Manner          NVARCHAR(32)  NOT NULL DEFAULT ''
);

CREATE TABLE Payment (
    PaymentId      INTEGER PRIMARY KEY AUTOINCREMENT,
    PaymentName    NVARCHAR(32)  NOT NULL,
    PaymentContent NTEXT         NOT NULL DEFAULT '',
    MenuId         INT           NULL,
    SiteLanguage   INT           NOT NULL,
    PaymentIsShow  BIT           NOT NULL DEFAULT 1,
    UserName       NVARCHAR(32)  NOT NULL DEFAULT '',
    IKey           NVARCHAR(32)  NOT NULL DEFAULT '',
    PartnerId      NVARCHAR(32)  NOT NULL DEFAULT '',
    Email          NVARCHAR(32)  NOT NULL DEFAULT '',
    PInterface     INT           NOT NULL DEFAULT 0     -- 0 none,1 ChinaBank,2 Alipay,3 Tenpay,4 99bill,5 PayPal
);

CREATE TABLE orderTable (
    OrderId          INTEGER PRIMARY KEY AUTOINCREMENT,
    OrderNum         NVARCHAR(50)  NOT NULL,             -- 18 digits: yyMMddhhmmssff + 4 random
    MemberId         INT           NULL,
    ConsigneeName    NVARCHAR(50)  NOT NULL DEFAULT '',
    ConsigneeEmail   NVARCHAR(50)  NOT NULL DEFAULT '',
    ConsigneeTel     NVARCHAR(50)  NOT NULL DEFAULT '',
    ConsigneeAddress NVARCHAR(50)  NOT NULL DEFAULT '',
    ConsigneePost    NVARCHAR(50)  NOT NULL DEFAULT '',
    ConsigneeRemark  NTEXT         NOT NULL DEFAULT '',
    TotalPrices      NVARCHAR(50)  NOT NULL DEFAULT '0.00', -- stored as TEXT by the code
    DeliveryId       INT           NOT NULL,
    PaymentId        INT           NOT NULL,
    AddTime          DATETIME      NOT NULL DEFAULT (datetime('now','localtime')),
    AddIP            NVARCHAR(50)  NOT NULL DEFAULT '',
    SiteLanguage     INT           NOT NULL,
    PurchaserState   INT           NOT NULL DEFAULT 0,   -- 0 new,1 paid/confirmed,2 received
    BargainorState   INT           NOT NULL DEFAULT 0    -- 0 new,1 money received,2 shipped,3 archived
);
CREATE INDEX ix_orderTable_OrderNum ON orderTable (OrderNum);

CREATE TABLE goods (
    GoodsId        INTEGER PRIMARY KEY AUTOINCREMENT,
    OrderNum       NVARCHAR(50)  NOT NULL,
    ProductId      INT           NOT NULL,
    Num            INT           NOT NULL DEFAULT 1
);

-- sic: table and column names are misspelt in the code
CREATE TABLE RewirteOrederNum (
    TenOrderNum    NVARCHAR(32)  NOT NULL,
    RealOredrNum   NVARCHAR(32)  NOT NULL
);

-- =====================================================================
-- Saved queries (views).  The code reads these names as if they were tables;
-- they carry class columns (ClassName, FileName, OrderId, ...) next to the
-- item columns.  Column sets are the union of what the code selects, filters
-- and sorts on; the JOIN shapes are inferred (see schema.md, "views").
-- Parenthesised joins are used so that Access also accepts them.
-- =====================================================================
CREATE VIEW ArticleList AS
SELECT a.ArticleId, a.ArticleClassId, a.Title, a.Author, a.ArticleContent,
       a.MenuId, a.AddTime, c.SiteLanguage, a.PreviousPage, a.Intro,
       a.IsTop, a.IsNew, a.KeyWords,
       c.ClassName, c.FileName, c.OrderId, c.ParentId, c.LimitGruop
FROM article AS a INNER JOIN articleClass AS c ON a.ArticleClassId = c.ArticleClassId;

CREATE VIEW picList AS
SELECT p.PicId, p.PicClassId, p.Title, p.PicPathSmall, p.PicPathBig,
       p.PicShortContent, p.PicContent, p.MenuId, p.AddTime, p.SiteLanguage,
       p.KeyWords,
       c.ClassName, c.FileName, c.OrderId, c.ParentId, c.LimitGruop
FROM pic AS p INNER JOIN picClass AS c ON p.PicClassId = c.PicClassId;

CREATE VIEW ProductList AS
SELECT p.ProductId, p.ProductClassId, p.ProductName, p.ProductNumber, p.Price,
       p.PicPathSmall, p.PicPathBig, p.ProductShortContent, p.ProductContent,
       p.Attribute0, p.Attribute1, p.Attribute2, p.Attribute3, p.Attribute4,
       p.Attribute5, p.Attribute6, p.Attribute7, p.Attribute8, p.Attribute9,
       p.Attribute10, p.Attribute11, p.Attribute12, p.Attribute13, p.Attribute14,
       p.MenuId, p.AddTime, p.SiteLanguage, p.KeyWords, p.[Delete],
       c.ClassName, c.FileName, c.OrderId, c.ParentId, c.LimitGruop, c.DeleteClass
FROM product AS p INNER JOIN productClass AS c ON p.ProductClassId = c.ProductClassId;

CREATE VIEW orderList AS
SELECT o.OrderId, o.OrderNum, o.MemberId, o.ConsigneeName, o.ConsigneeEmail,
       o.ConsigneeTel, o.ConsigneeAddress, o.ConsigneePost, o.ConsigneeRemark,
       o.TotalPrices, o.DeliveryId, o.PaymentId, o.AddTime, o.AddIP,
       o.SiteLanguage, o.PurchaserState, o.BargainorState,
       d.DeliveryName, d.DeliveryMoney, d.DeliveryContent, d.DInterface, d.Manner,
       p.PaymentName, p.PaymentContent, p.PInterface, p.UserName, p.IKey,
       p.PartnerId, p.Email
FROM (orderTable AS o INNER JOIN Delivery AS d ON o.DeliveryId = d.DeliveryId)
     INNER JOIN Payment AS p ON o.PaymentId = p.PaymentId;

CREATE VIEW goodsList AS
SELECT g.GoodsId, g.OrderNum, g.ProductId, g.Num,
       p.ProductName, p.ProductNumber, p.Price, p.PicPathSmall, p.MenuId,
       p.SiteLanguage
FROM goods AS g INNER JOIN product AS p ON g.ProductId = p.ProductId;

CREATE VIEW MemberGroupList AS
SELECT m.MemberId, m.MemberName, m.Password, m.FullName, m.Sex, m.Email, m.Tel,
       m.Fax, m.Address, m.QQ, m.Msn, m.RegIp, m.RegTime, m.SiteLanguage,
       m.MemberGroup, m.Question, m.Answer, g.GroupName
FROM member AS m LEFT JOIN MemberGroup AS g ON m.MemberGroup = g.Id;

-- label columns of the channel configuration, as FieldName0..14 beside the values Field0..14
CREATE VIEW memberMessageList AS
SELECT m.MessageId, m.MenuId, m.MemberId, m.Title, m.MessageContent, m.AddTime,
       m.AddIp, m.Answer, m.AnswerTime, m.IsAuditing, m.IsAnswer,
       m.Field0, m.Field1, m.Field2, m.Field3, m.Field4, m.Field5, m.Field6,
       m.Field7, m.Field8, m.Field9, m.Field10, m.Field11, m.Field12, m.Field13,
       m.Field14,
       c.MenuName, c.FileName, c.FieldNum, c.Secrecy, c.SiteLanguage,
       c.Field0 AS FieldName0, c.Field1 AS FieldName1, c.Field2 AS FieldName2,
       c.Field3 AS FieldName3, c.Field4 AS FieldName4, c.Field5 AS FieldName5,
       c.Field6 AS FieldName6, c.Field7 AS FieldName7, c.Field8 AS FieldName8,
       c.Field9 AS FieldName9, c.Field10 AS FieldName10, c.Field11 AS FieldName11,
       c.Field12 AS FieldName12, c.Field13 AS FieldName13, c.Field14 AS FieldName14
FROM message AS m INNER JOIN messageConfig AS c ON m.MenuId = c.MenuId;

CREATE VIEW ArticleMenu AS
SELECT c.ArticleClassId, c.ParentId, c.MenuId, c.SiteLanguage, m.LimitGruop
FROM articleClass AS c INNER JOIN menu AS m ON c.MenuId = m.MenuId;

CREATE VIEW ProductMenu AS
SELECT c.ProductClassId, c.ParentId, c.MenuId, c.SiteLanguage, m.LimitGruop
FROM productClass AS c INNER JOIN menu AS m ON c.MenuId = m.MenuId;

-- =====================================================================
-- Seed rows the code assumes. Language ids 1 (中文) and 2 (English) are the <Value>s of
-- <LanguageList> in App_Data/WebsiteInfo.xml. The administrator account is admin / admin; its
-- password is stored as WebsiteData.Function.MD5("admin") (upper-case hex MD5).
-- =====================================================================
INSERT INTO manager (ManagerName, Password, PenName) VALUES ('admin', '21232F297A57A5A743894A0E4A801FC3', 'admin');
INSERT INTO visitquantity (Count) VALUES (0);
INSERT INTO MemberGroup (GroupName, SiteLanguage) VALUES ('普通会员', 1);
INSERT INTO MemberGroup (GroupName, SiteLanguage) VALUES ('普通会员', 2);
INSERT INTO searchcategory (CategoryName, CategoryValue, IsShow, SiteLanguage) VALUES ('产品(Product)', 'Product', 1, 1);
INSERT INTO searchcategory (CategoryName, CategoryValue, IsShow, SiteLanguage) VALUES ('新闻(News)',    'News',    1, 1);
INSERT INTO searchcategory (CategoryName, CategoryValue, IsShow, SiteLanguage) VALUES ('图片(Pic)',     'Pic',     1, 1);
INSERT INTO searchcategory (CategoryName, CategoryValue, IsShow, SiteLanguage) VALUES ('Product(Product)', 'Product', 1, 2);
INSERT INTO searchcategory (CategoryName, CategoryValue, IsShow, SiteLanguage) VALUES ('News(News)',       'News',    1, 2);
INSERT INTO searchcategory (CategoryName, CategoryValue, IsShow, SiteLanguage) VALUES ('Picture(Pic)',     'Pic',     1, 2);
