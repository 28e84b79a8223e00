-- GarteDor database: tables, the SU_ stored procedures the providers call, and seed data
-- for one small website. T-SQL for SQL Server; stubs/sqlserver runs the same file on SQLite.

CREATE TABLE Website (
    Guid UNIQUEIDENTIFIER NOT NULL PRIMARY KEY,
    Name NVARCHAR(100) NOT NULL,
    Url NVARCHAR(200) NOT NULL,
    Description NVARCHAR(400) NULL
);
CREATE TABLE WebsiteSetting (
    Guid UNIQUEIDENTIFIER NOT NULL PRIMARY KEY,
    WebsiteGuid UNIQUEIDENTIFIER NOT NULL REFERENCES Website (Guid),
    [Key] NVARCHAR(100) NOT NULL,
    [Value] NVARCHAR(400) NULL
);
CREATE TABLE PageType (
    ID INT NOT NULL PRIMARY KEY,
    Name NVARCHAR(100) NOT NULL,
    ParentID INT NULL
);
CREATE TABLE Page (
    Guid UNIQUEIDENTIFIER NOT NULL PRIMARY KEY,
    WebsiteGuid UNIQUEIDENTIFIER NOT NULL REFERENCES Website (Guid),
    ParentGuid UNIQUEIDENTIFIER NOT NULL,
    Title NVARCHAR(100) NOT NULL,
    Date DATETIME NOT NULL,
    TypeID INT NOT NULL REFERENCES PageType (ID),
    SortOrder INT NOT NULL
);
CREATE TABLE PageItemType (
    ID INT NOT NULL PRIMARY KEY,
    Name NVARCHAR(50) NOT NULL
);
CREATE TABLE ContentType (
    ID INT NOT NULL PRIMARY KEY,
    Name NVARCHAR(50) NOT NULL
);
CREATE TABLE FileType (
    ID INT NOT NULL PRIMARY KEY,
    Name NVARCHAR(50) NOT NULL
);
CREATE TABLE Content (
    Guid UNIQUEIDENTIFIER NOT NULL PRIMARY KEY,
    PageGuid UNIQUEIDENTIFIER NOT NULL REFERENCES Page (Guid),
    ContentText NVARCHAR(MAX) NULL,
    ContentTitle NVARCHAR(200) NULL,
    TypeID INT NOT NULL REFERENCES ContentType (ID),
    Date DATETIME NOT NULL
);
CREATE TABLE [File] (
    Guid UNIQUEIDENTIFIER NOT NULL PRIMARY KEY,
    PageGuid UNIQUEIDENTIFIER NOT NULL REFERENCES Page (Guid),
    Url NVARCHAR(400) NOT NULL,
    Title NVARCHAR(200) NULL,
    Description NVARCHAR(400) NULL,
    Size DECIMAL(18, 2) NOT NULL,
    IsPublic BIT NOT NULL,
    TypeID INT NOT NULL REFERENCES FileType (ID)
);
CREATE TABLE Rate (
    Guid UNIQUEIDENTIFIER NOT NULL PRIMARY KEY,
    PageGuid UNIQUEIDENTIFIER NOT NULL REFERENCES Page (Guid),
    Value DECIMAL(5, 2) NOT NULL,
    IP NVARCHAR(50) NULL,
    TypeID INT NOT NULL,
    Date DATETIME NOT NULL
);
CREATE TABLE [User] (
    Guid UNIQUEIDENTIFIER NOT NULL PRIMARY KEY,
    WebsiteGuid UNIQUEIDENTIFIER NOT NULL REFERENCES Website (Guid),
    Name NVARCHAR(100) NULL,
    Surname NVARCHAR(100) NULL,
    Email NVARCHAR(200) NULL,
    Website NVARCHAR(400) NULL
);
CREATE TABLE UserPageItem (
    UserGuid UNIQUEIDENTIFIER NOT NULL REFERENCES [User] (Guid),
    PageItemGuid UNIQUEIDENTIFIER NOT NULL
);
CREATE TABLE Project (
    Guid UNIQUEIDENTIFIER NOT NULL PRIMARY KEY,
    WebsiteGuid UNIQUEIDENTIFIER NOT NULL REFERENCES Website (Guid),
    Title NVARCHAR(100) NOT NULL,
    Content NVARCHAR(MAX) NULL,
    Category NVARCHAR(100) NULL,
    Date DATETIME NOT NULL
);
GO

-- Website
CREATE PROCEDURE SU_selectWebsite
    @guid UNIQUEIDENTIFIER
AS
BEGIN
    SET NOCOUNT ON;
    SELECT Name, Url, Description FROM Website WHERE Guid = @guid;
END
GO

CREATE PROCEDURE SU_selectWebsiteSettingAll
    @website_guid UNIQUEIDENTIFIER
AS
BEGIN
    SET NOCOUNT ON;
    SELECT Guid, [Key], [Value] FROM WebsiteSetting WHERE WebsiteGuid = @website_guid;
END
GO

-- Pages: the children of @guid (the website's guid stands for the root), Home first.
-- Content, content_title, parent_title, su_page_guid and su_page_type serve the older layer (006).
CREATE PROCEDURE SU_selectPage
    @guid UNIQUEIDENTIFIER,
    @website_guid UNIQUEIDENTIFIER
AS
BEGIN
    SET NOCOUNT ON;
    SELECT p.Guid, p.Title, p.ParentGuid, p.Date, p.TypeID AS typeID,
        (SELECT MAX(c.ContentText) FROM Content c WHERE c.PageGuid = p.Guid AND c.TypeID = 1) AS Content,
        (SELECT MAX(c.ContentTitle) FROM Content c WHERE c.PageGuid = p.Guid AND c.TypeID = 1) AS content_title,
        (SELECT pp.Title FROM Page pp WHERE pp.Guid = p.ParentGuid) AS parent_title,
        p.ParentGuid AS su_page_guid, p.TypeID AS su_page_type
    FROM Page p
    WHERE p.ParentGuid = @guid AND p.WebsiteGuid = @website_guid
    ORDER BY p.SortOrder, p.Date;
END
GO

CREATE PROCEDURE SU_selectRecentPage
    @website_guid UNIQUEIDENTIFIER,
    @count INT
AS
BEGIN
    SET NOCOUNT ON;
    SELECT TOP (@count) Guid, Title, ParentGuid, Date, TypeID AS typeID
    FROM Page WHERE WebsiteGuid = @website_guid ORDER BY Date DESC;
END
GO

CREATE PROCEDURE SU_selectPageType
AS
BEGIN
    SET NOCOUNT ON;
    SELECT ID, Name, ParentID FROM PageType ORDER BY ID;
END
GO

CREATE PROCEDURE SU_selectPageItemType
AS
BEGIN
    SET NOCOUNT ON;
    SELECT ID, Name FROM PageItemType ORDER BY ID;
END
GO

-- Contents
CREATE PROCEDURE SU_selectContentType
AS
BEGIN
    SET NOCOUNT ON;
    SELECT ID, Name FROM ContentType ORDER BY ID;
END
GO

CREATE PROCEDURE SU_selectContentByPage
    @page_guid UNIQUEIDENTIFIER
AS
BEGIN
    SET NOCOUNT ON;
    SELECT Guid, PageGuid, ContentText, ContentTitle, TypeID, Date
    FROM Content WHERE PageGuid = @page_guid ORDER BY Date;
END
GO

CREATE PROCEDURE SU_insertContent
    @pageGuid UNIQUEIDENTIFIER,
    @ContentText NVARCHAR(MAX),
    @ContentTitle NVARCHAR(200),
    @TypeID INT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @guid UNIQUEIDENTIFIER = NEWID();
    INSERT INTO Content (Guid, PageGuid, ContentText, ContentTitle, TypeID, Date)
    VALUES (@guid, @pageGuid, @ContentText, @ContentTitle, @TypeID, GETDATE());
    SELECT Guid, PageGuid, ContentText, ContentTitle, TypeID, Date FROM Content WHERE Guid = @guid;
END
GO

-- Files
CREATE PROCEDURE SU_selectFileType
AS
BEGIN
    SET NOCOUNT ON;
    SELECT ID, Name FROM FileType ORDER BY ID;
END
GO

CREATE PROCEDURE SU_selectFileByPage
    @page_guid UNIQUEIDENTIFIER
AS
BEGIN
    SET NOCOUNT ON;
    SELECT Guid, PageGuid, Url, Title, Description, Size, IsPublic, TypeID
    FROM [File] WHERE PageGuid = @page_guid ORDER BY Url;
END
GO

-- Rates
CREATE PROCEDURE SU_selectRateAvarageByPage
    @page_guid UNIQUEIDENTIFIER
AS
BEGIN
    SET NOCOUNT ON;
    SELECT AVG(Value) AS Average FROM Rate WHERE PageGuid = @page_guid;
END
GO

CREATE PROCEDURE SU_insertRate
    @pageGuid UNIQUEIDENTIFIER,
    @value DECIMAL(5, 2),
    @ip NVARCHAR(50),
    @typeID INT
AS
BEGIN
    INSERT INTO Rate (Guid, PageGuid, Value, IP, TypeID, Date)
    VALUES (NEWID(), @pageGuid, @value, @ip, @typeID, GETDATE());
END
GO

-- Users: the users and links of the page's items
CREATE PROCEDURE SU_selectUserByPage
    @page_guid UNIQUEIDENTIFIER
AS
BEGIN
    SET NOCOUNT ON;
    SELECT DISTINCT u.Guid, u.Name, u.Surname, u.Email, u.Website
    FROM [User] u
    JOIN UserPageItem upi ON upi.UserGuid = u.Guid
    JOIN Content c ON c.Guid = upi.PageItemGuid
    WHERE c.PageGuid = @page_guid;
END
GO

CREATE PROCEDURE SU_selectUserPageItemByPage
    @page_guid UNIQUEIDENTIFIER
AS
BEGIN
    SET NOCOUNT ON;
    SELECT upi.UserGuid AS userGuid, upi.PageItemGuid AS pageItemGuid
    FROM UserPageItem upi
    JOIN Content c ON c.Guid = upi.PageItemGuid
    WHERE c.PageGuid = @page_guid;
END
GO

CREATE PROCEDURE SU_insertUser
    @name NVARCHAR(100),
    @surname NVARCHAR(100),
    @email NVARCHAR(200),
    @website NVARCHAR(400),
    @websiteGuid UNIQUEIDENTIFIER
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @guid UNIQUEIDENTIFIER = NEWID();
    INSERT INTO [User] (Guid, WebsiteGuid, Name, Surname, Email, Website)
    VALUES (@guid, @websiteGuid, @name, @surname, @email, @website);
    SELECT Guid, Name, Surname, Email, Website FROM [User] WHERE Guid = @guid;
END
GO

CREATE PROCEDURE SU_insertUserPageItem
    @userGuid UNIQUEIDENTIFIER,
    @pageItemGuid UNIQUEIDENTIFIER
AS
BEGIN
    INSERT INTO UserPageItem (UserGuid, PageItemGuid) VALUES (@userGuid, @pageItemGuid);
END
GO

-- Projects (older layer)
CREATE PROCEDURE SU_selectProject
    @website_guid UNIQUEIDENTIFIER
AS
BEGIN
    SET NOCOUNT ON;
    SELECT Guid, Title, Content, Category, Date FROM Project WHERE WebsiteGuid = @website_guid ORDER BY Date DESC;
END
GO

-- Seed: one small website
INSERT INTO Website (Guid, Name, Url, Description) VALUES
    ('5a1e0c3d-7f42-4b8e-9d26-0c8b3e1f6a71', 'GarteDor', 'http://www.gartedor.example', 'A small content-managed website');

INSERT INTO WebsiteSetting (Guid, WebsiteGuid, [Key], [Value]) VALUES
    ('e0000000-0000-0000-0000-000000000001', '5a1e0c3d-7f42-4b8e-9d26-0c8b3e1f6a71', 'footerText', 'All rights reserved.'),
    ('e0000000-0000-0000-0000-000000000002', '5a1e0c3d-7f42-4b8e-9d26-0c8b3e1f6a71', 'AjaxStarRatePage', '/AjaxStarRate.aspx');

INSERT INTO PageType (ID, Name, ParentID) VALUES
    (1, 'Home', NULL), (2, 'Projects', NULL), (3, 'Articles', NULL), (4, 'Hobbies', NULL),
    (5, 'Contact', NULL), (6, 'CV', NULL),
    (7, 'Web', 2), (8, 'Desktop', 2), (9, 'Tutorial', 3), (10, 'News', 3);

INSERT INTO PageItemType (ID, Name) VALUES (1, 'Content'), (2, 'File'), (3, 'StarRate'), (4, 'Comment');
INSERT INTO ContentType (ID, Name) VALUES (1, 'PageContent'), (2, 'Text'), (3, 'About'), (4, 'PendingComment'), (5, 'Comment');
INSERT INTO FileType (ID, Name) VALUES (1, 'Thumb'), (2, 'Image');

INSERT INTO Page (Guid, WebsiteGuid, ParentGuid, Title, Date, TypeID, SortOrder) VALUES
    ('b0000000-0000-0000-0000-000000000001', '5a1e0c3d-7f42-4b8e-9d26-0c8b3e1f6a71', '5a1e0c3d-7f42-4b8e-9d26-0c8b3e1f6a71', 'Home', '2011-01-10', 1, 1),
    ('b0000000-0000-0000-0000-000000000002', '5a1e0c3d-7f42-4b8e-9d26-0c8b3e1f6a71', '5a1e0c3d-7f42-4b8e-9d26-0c8b3e1f6a71', 'Projects', '2011-01-10', 2, 2),
    ('b0000000-0000-0000-0000-000000000003', '5a1e0c3d-7f42-4b8e-9d26-0c8b3e1f6a71', '5a1e0c3d-7f42-4b8e-9d26-0c8b3e1f6a71', 'Articles', '2011-01-10', 3, 3),
    ('b0000000-0000-0000-0000-000000000004', '5a1e0c3d-7f42-4b8e-9d26-0c8b3e1f6a71', '5a1e0c3d-7f42-4b8e-9d26-0c8b3e1f6a71', 'Contact', '2011-01-10', 5, 4),
    ('b0000000-0000-0000-0000-000000000021', '5a1e0c3d-7f42-4b8e-9d26-0c8b3e1f6a71', 'b0000000-0000-0000-0000-000000000002', 'WebEngine', '2011-03-14', 7, 1),
    ('b0000000-0000-0000-0000-000000000022', '5a1e0c3d-7f42-4b8e-9d26-0c8b3e1f6a71', 'b0000000-0000-0000-0000-000000000002', 'PhotoAlbum', '2011-05-02', 8, 2),
    ('b0000000-0000-0000-0000-000000000023', '5a1e0c3d-7f42-4b8e-9d26-0c8b3e1f6a71', 'b0000000-0000-0000-0000-000000000002', 'Guestbook', '2011-06-20', 7, 3),
    ('b0000000-0000-0000-0000-000000000031', '5a1e0c3d-7f42-4b8e-9d26-0c8b3e1f6a71', 'b0000000-0000-0000-0000-000000000003', 'GettingStarted', '2011-04-01', 9, 1),
    ('b0000000-0000-0000-0000-000000000032', '5a1e0c3d-7f42-4b8e-9d26-0c8b3e1f6a71', 'b0000000-0000-0000-0000-000000000003', 'VersionTwo', '2011-07-15', 10, 2);

INSERT INTO Content (Guid, PageGuid, ContentText, ContentTitle, TypeID, Date) VALUES
    ('c0000000-0000-0000-0000-000000000001', 'b0000000-0000-0000-0000-000000000001', '<p>Welcome to GarteDor, a small content-managed website.</p>', 'Welcome', 1, '2011-01-10'),
    ('c0000000-0000-0000-0000-000000000002', 'b0000000-0000-0000-0000-000000000002', '<p>The projects built on this engine.</p>', 'Our projects', 1, '2011-01-10'),
    ('c0000000-0000-0000-0000-000000000003', 'b0000000-0000-0000-0000-000000000003', '<p>Notes and news about the engine.</p>', 'Articles', 1, '2011-01-10'),
    ('c0000000-0000-0000-0000-000000000004', 'b0000000-0000-0000-0000-000000000004', '<p>Write to us through the form below.</p>', 'Contact us', 1, '2011-01-10'),
    ('c0000000-0000-0000-0000-000000000021', 'b0000000-0000-0000-0000-000000000021', '<p>A page engine over stored procedures, with modules for menus, galleries and comments.</p>', 'The web engine', 1, '2011-03-14'),
    ('c0000000-0000-0000-0000-000000000121', 'b0000000-0000-0000-0000-000000000021', 'Pages, modules and a database.', NULL, 2, '2011-03-14'),
    ('c0000000-0000-0000-0000-000000000022', 'b0000000-0000-0000-0000-000000000022', '<p>A photo album that keeps thumbnails beside each image.</p>', 'Photo album', 1, '2011-05-02'),
    ('c0000000-0000-0000-0000-000000000122', 'b0000000-0000-0000-0000-000000000022', 'Images and their thumbnails.', NULL, 2, '2011-05-02'),
    ('c0000000-0000-0000-0000-000000000023', 'b0000000-0000-0000-0000-000000000023', '<p>A guestbook built from the comments module.</p>', 'Guestbook', 1, '2011-06-20'),
    ('c0000000-0000-0000-0000-000000000123', 'b0000000-0000-0000-0000-000000000023', 'Leave a note for the next visitor.', NULL, 2, '2011-06-20'),
    ('c0000000-0000-0000-0000-000000000031', 'b0000000-0000-0000-0000-000000000031', '<p>Install the site, start the database and open the home page.</p>', 'Getting started', 1, '2011-04-01'),
    ('c0000000-0000-0000-0000-000000000131', 'b0000000-0000-0000-0000-000000000031', 'The first steps with the engine.', NULL, 2, '2011-04-01'),
    ('c0000000-0000-0000-0000-000000000032', 'b0000000-0000-0000-0000-000000000032', '<p>Version two brings star ratings and a slider.</p>', 'Version two', 1, '2011-07-15'),
    ('c0000000-0000-0000-0000-000000000132', 'b0000000-0000-0000-0000-000000000032', 'What is new in version two.', NULL, 2, '2011-07-15'),
    ('c0000000-0000-0000-0000-000000000221', 'b0000000-0000-0000-0000-000000000021', 'A tidy engine, thank you.', NULL, 5, '2011-03-20'),
    ('c0000000-0000-0000-0000-000000000222', 'b0000000-0000-0000-0000-000000000021', 'Could it run on a tape machine?', NULL, 5, '2011-04-02');

INSERT INTO [File] (Guid, PageGuid, Url, Title, Description, Size, IsPublic, TypeID) VALUES
    ('f0000000-0000-0000-0000-000000000001', 'b0000000-0000-0000-0000-000000000001', '/Assets/images/webengine.png', 'The web engine', NULL, 1024, 1, 2),
    ('f0000000-0000-0000-0000-000000000002', 'b0000000-0000-0000-0000-000000000001', '/Assets/images/photoalbum.png', 'The photo album', NULL, 1024, 1, 2),
    ('f0000000-0000-0000-0000-000000000021', 'b0000000-0000-0000-0000-000000000021', '/Assets/images/webengine-thumb.png', 'The web engine', NULL, 512, 1, 1),
    ('f0000000-0000-0000-0000-000000000121', 'b0000000-0000-0000-0000-000000000021', '/Assets/images/webengine.png', 'The web engine', NULL, 1024, 1, 2),
    ('f0000000-0000-0000-0000-000000000022', 'b0000000-0000-0000-0000-000000000022', '/Assets/images/photoalbum-thumb.png', 'The photo album', NULL, 512, 1, 1),
    ('f0000000-0000-0000-0000-000000000122', 'b0000000-0000-0000-0000-000000000022', '/Assets/images/photoalbum.png', 'The photo album', NULL, 1024, 1, 2);

INSERT INTO Rate (Guid, PageGuid, Value, IP, TypeID, Date) VALUES
    ('a0000000-0000-0000-0000-000000000001', 'b0000000-0000-0000-0000-000000000021', 4, '127.0.0.1', 1, '2011-03-15'),
    ('a0000000-0000-0000-0000-000000000002', 'b0000000-0000-0000-0000-000000000021', 5, '127.0.0.1', 1, '2011-03-16'),
    ('a0000000-0000-0000-0000-000000000003', 'b0000000-0000-0000-0000-000000000021', 3, '127.0.0.1', 1, '2011-03-17');

INSERT INTO [User] (Guid, WebsiteGuid, Name, Surname, Email, Website) VALUES
    ('d0000000-0000-0000-0000-000000000001', '5a1e0c3d-7f42-4b8e-9d26-0c8b3e1f6a71', 'Grace', 'Hopper', 'grace@example.org', 'http://example.org'),
    ('d0000000-0000-0000-0000-000000000002', '5a1e0c3d-7f42-4b8e-9d26-0c8b3e1f6a71', 'Alan', 'Turing', 'alan@example.org', 'javascript:alert(1)');
INSERT INTO UserPageItem (UserGuid, PageItemGuid) VALUES
    ('d0000000-0000-0000-0000-000000000001', 'c0000000-0000-0000-0000-000000000221'),
    ('d0000000-0000-0000-0000-000000000002', 'c0000000-0000-0000-0000-000000000222');

INSERT INTO Project (Guid, WebsiteGuid, Title, Content, Category, Date) VALUES
    ('90000000-0000-0000-0000-000000000001', '5a1e0c3d-7f42-4b8e-9d26-0c8b3e1f6a71', 'WebEngine', 'A page engine over stored procedures.', 'Web', '2011-03-14'),
    ('90000000-0000-0000-0000-000000000002', '5a1e0c3d-7f42-4b8e-9d26-0c8b3e1f6a71', 'PhotoAlbum', 'A photo album with thumbnails.', 'Desktop', '2011-05-02');
GO
