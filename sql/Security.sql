-- Security: bảng và thủ tục phân quyền (người dùng, nhóm sử dụng, module, form và quyền của nhóm).
-- Một kịch bản cho SQL Server và cho máy chủ thay thế trong stubs/SqlServer: mỗi lô tách bởi GO,
-- chỉ dùng cú pháp chung của T-SQL và SQLite.

CREATE TABLE tbPhanQuyen_User (
    UserName nvarchar(100) NOT NULL PRIMARY KEY,
    HoTen nvarchar(100) NULL,
    Password nvarchar(150) NULL,
    NhomSuDung int NOT NULL DEFAULT (0),
    Hidden bit NOT NULL DEFAULT (0)
)
GO
CREATE TABLE tbPhanQuyen_NhomSuDung (
    STT int NOT NULL DEFAULT (0),
    NhomSuDung int NOT NULL PRIMARY KEY,
    MoTa nvarchar(80) NULL,
    Hidden bit NOT NULL DEFAULT (0)
)
GO
CREATE TABLE tbPhanQuyen_Module (
    ID_Module int NOT NULL PRIMARY KEY,
    TenModule nvarchar(80) NULL,
    Hidden bit NOT NULL DEFAULT (0)
)
GO
CREATE TABLE tbPhanQuyen_Form (
    ViTriRec int NOT NULL DEFAULT (0),
    ID_Form nvarchar(60) NOT NULL PRIMARY KEY,
    ID_Module int NOT NULL DEFAULT (0),
    DienGiai nvarchar(80) NULL,
    Hidden bit NOT NULL DEFAULT (0)
)
GO
CREATE TABLE tbPhanQuyen_NhomSuDung_Module (
    ID int NOT NULL PRIMARY KEY,
    NhomSuDung int NOT NULL DEFAULT (0),
    ID_Module int NOT NULL DEFAULT (0),
    TruyCap bit NOT NULL DEFAULT (0),
    Hidden bit NOT NULL DEFAULT (0)
)
GO
CREATE TABLE tbPhanQuyen_NhomSuDung_Form (
    ID int NOT NULL PRIMARY KEY,
    NhomSuDung int NOT NULL DEFAULT (0),
    ID_Form nvarchar(60) NOT NULL DEFAULT (''),
    TruyCap bit NOT NULL DEFAULT (0),
    ThayDoiDuLieu bit NOT NULL DEFAULT (0),
    Hidden bit NOT NULL DEFAULT (0)
)
GO

-- Chạy câu lệnh do chương trình ghép
CREATE PROCEDURE st_processSQL @sSQL nvarchar(max)
AS
EXEC (@sSQL)
GO

-- tbPhanQuyen_User
CREATE PROCEDURE st_PhanQuyen_User_Count @Hidden bit
AS
SELECT COUNT(*) FROM tbPhanQuyen_User WHERE Hidden = @Hidden
GO
CREATE PROCEDURE st_PhanQuyen_User_Count_Key @UserName nvarchar(100)
AS
SELECT COUNT(*) FROM tbPhanQuyen_User WHERE UserName = @UserName
GO
CREATE PROCEDURE st_PhanQuyen_User_SelectAll_Key
AS
SELECT UserName FROM tbPhanQuyen_User ORDER BY UserName
GO
CREATE PROCEDURE st_PhanQuyen_User_SelectAll
AS
SELECT * FROM tbPhanQuyen_User ORDER BY UserName
GO
CREATE PROCEDURE st_PhanQuyen_User_SelectAll_Hidden @Hidden bit
AS
SELECT * FROM tbPhanQuyen_User WHERE Hidden = @Hidden ORDER BY UserName
GO
CREATE PROCEDURE st_PhanQuyen_User_SelectByID @UserName nvarchar(100)
AS
SELECT * FROM tbPhanQuyen_User WHERE UserName = @UserName
GO
CREATE PROCEDURE st_PhanQuyen_User_SelectByNhomSuDung @NhomSuDung int, @Hidden bit
AS
SELECT * FROM tbPhanQuyen_User WHERE NhomSuDung = @NhomSuDung AND Hidden = @Hidden ORDER BY UserName
GO
CREATE PROCEDURE st_PhanQuyen_User_SelectByNhomSuDung_All @NhomSuDung int
AS
SELECT * FROM tbPhanQuyen_User WHERE NhomSuDung = @NhomSuDung ORDER BY UserName
GO
CREATE PROCEDURE st_PhanQuyen_User_CountByNhomSuDung @NhomSuDung nvarchar(20), @Hidden bit
AS
SELECT COUNT(*) FROM tbPhanQuyen_User WHERE NhomSuDung = @NhomSuDung AND Hidden = @Hidden
GO
CREATE PROCEDURE st_PhanQuyen_User_Insert @UserName nvarchar(100), @HoTen nvarchar(100), @Password nvarchar(150), @NhomSuDung int, @Hidden bit
AS
INSERT INTO tbPhanQuyen_User (UserName, HoTen, Password, NhomSuDung, Hidden)
VALUES (@UserName, @HoTen, @Password, @NhomSuDung, @Hidden)
GO
CREATE PROCEDURE st_PhanQuyen_User_Update @UserName_find nvarchar(100), @UserName nvarchar(100), @HoTen nvarchar(100), @Password nvarchar(150), @NhomSuDung int
AS
UPDATE tbPhanQuyen_User SET UserName = @UserName, HoTen = @HoTen, Password = @Password, NhomSuDung = @NhomSuDung
WHERE UserName = @UserName_find
GO
CREATE PROCEDURE st_PhanQuyen_User_Update_Hidden @UserName nvarchar(100), @Hidden bit
AS
UPDATE tbPhanQuyen_User SET Hidden = @Hidden WHERE UserName = @UserName
GO
CREATE PROCEDURE st_PhanQuyen_User_Delete @UserName nvarchar(100)
AS
DELETE FROM tbPhanQuyen_User WHERE UserName = @UserName
GO

-- tbPhanQuyen_NhomSuDung
CREATE PROCEDURE st_PhanQuyen_NhomSuDung_Count @Hidden bit
AS
SELECT COUNT(*) FROM tbPhanQuyen_NhomSuDung WHERE Hidden = @Hidden
GO
CREATE PROCEDURE st_PhanQuyen_NhomSuDung_Count_Key @NhomSuDung int
AS
SELECT COUNT(*) FROM tbPhanQuyen_NhomSuDung WHERE NhomSuDung = @NhomSuDung
GO
CREATE PROCEDURE st_PhanQuyen_NhomSuDung_SelectAll_Key
AS
SELECT NhomSuDung FROM tbPhanQuyen_NhomSuDung ORDER BY STT
GO
CREATE PROCEDURE st_PhanQuyen_NhomSuDung_SelectAll
AS
SELECT * FROM tbPhanQuyen_NhomSuDung ORDER BY STT
GO
CREATE PROCEDURE st_PhanQuyen_NhomSuDung_SelectAll_Hidden @Hidden bit
AS
SELECT * FROM tbPhanQuyen_NhomSuDung WHERE Hidden = @Hidden ORDER BY STT
GO
CREATE PROCEDURE st_PhanQuyen_NhomSuDung_SelectByID @NhomSuDung int
AS
SELECT * FROM tbPhanQuyen_NhomSuDung WHERE NhomSuDung = @NhomSuDung
GO
CREATE PROCEDURE st_PhanQuyen_NhomSuDung_getIDbySTT @STT int
AS
SELECT MAX(NhomSuDung) FROM tbPhanQuyen_NhomSuDung WHERE STT = @STT
GO
CREATE PROCEDURE st_PhanQuyen_NhomSuDung_Insert @STT int, @NhomSuDung int, @MoTa nvarchar(80), @Hidden bit
AS
INSERT INTO tbPhanQuyen_NhomSuDung (STT, NhomSuDung, MoTa, Hidden)
VALUES (@STT, @NhomSuDung, @MoTa, @Hidden)
GO
CREATE PROCEDURE st_PhanQuyen_NhomSuDung_Update @STT int, @NhomSuDung_find int, @NhomSuDung int, @MoTa nvarchar(80)
AS
UPDATE tbPhanQuyen_NhomSuDung SET STT = @STT, NhomSuDung = @NhomSuDung, MoTa = @MoTa
WHERE NhomSuDung = @NhomSuDung_find
GO
CREATE PROCEDURE st_PhanQuyen_NhomSuDung_Update_Hidden @NhomSuDung int, @Hidden bit
AS
UPDATE tbPhanQuyen_NhomSuDung SET Hidden = @Hidden WHERE NhomSuDung = @NhomSuDung
GO
CREATE PROCEDURE st_PhanQuyen_NhomSuDung_Delete @NhomSuDung int
AS
DELETE FROM tbPhanQuyen_NhomSuDung WHERE NhomSuDung = @NhomSuDung
GO

-- tbPhanQuyen_Module
CREATE PROCEDURE st_PhanQuyen_Module_Count @Hidden bit
AS
SELECT COUNT(*) FROM tbPhanQuyen_Module WHERE Hidden = @Hidden
GO
CREATE PROCEDURE st_PhanQuyen_Module_Count_Key @ID_Module int
AS
SELECT COUNT(*) FROM tbPhanQuyen_Module WHERE ID_Module = @ID_Module
GO
CREATE PROCEDURE st_PhanQuyen_Module_SelectAll_Key
AS
SELECT ID_Module FROM tbPhanQuyen_Module ORDER BY ID_Module
GO
CREATE PROCEDURE st_PhanQuyen_Module_SelectAll
AS
SELECT * FROM tbPhanQuyen_Module ORDER BY ID_Module
GO
CREATE PROCEDURE st_PhanQuyen_Module_SelectAll_Hidden @Hidden bit
AS
SELECT * FROM tbPhanQuyen_Module WHERE Hidden = @Hidden ORDER BY ID_Module
GO
CREATE PROCEDURE st_PhanQuyen_Module_SelectByID @ID_Module int
AS
SELECT * FROM tbPhanQuyen_Module WHERE ID_Module = @ID_Module
GO
CREATE PROCEDURE st_PhanQuyen_Module_Insert @ID_Module int, @TenModule nvarchar(80), @Hidden bit
AS
INSERT INTO tbPhanQuyen_Module (ID_Module, TenModule, Hidden)
VALUES (@ID_Module, @TenModule, @Hidden)
GO
CREATE PROCEDURE st_PhanQuyen_Module_Update @ID_Module_find int, @ID_Module int, @TenModule nvarchar(80)
AS
UPDATE tbPhanQuyen_Module SET ID_Module = @ID_Module, TenModule = @TenModule
WHERE ID_Module = @ID_Module_find
GO
CREATE PROCEDURE st_PhanQuyen_Module_Update_Hidden @ID_Module int, @Hidden bit
AS
UPDATE tbPhanQuyen_Module SET Hidden = @Hidden WHERE ID_Module = @ID_Module
GO
CREATE PROCEDURE st_PhanQuyen_Module_Delete @ID_Module int
AS
DELETE FROM tbPhanQuyen_Module WHERE ID_Module = @ID_Module
GO

-- tbPhanQuyen_Form
CREATE PROCEDURE st_PhanQuyen_Form_Count @Hidden bit
AS
SELECT COUNT(*) FROM tbPhanQuyen_Form WHERE Hidden = @Hidden
GO
CREATE PROCEDURE st_PhanQuyen_Form_Count_Key @ID_Form nvarchar(60)
AS
SELECT COUNT(*) FROM tbPhanQuyen_Form WHERE ID_Form = @ID_Form
GO
CREATE PROCEDURE st_PhanQuyen_Form_SelectAll_Key
AS
SELECT ID_Form FROM tbPhanQuyen_Form ORDER BY ViTriRec, ID_Form
GO
CREATE PROCEDURE st_PhanQuyen_Form_SelectAll
AS
SELECT * FROM tbPhanQuyen_Form ORDER BY ViTriRec, ID_Form
GO
CREATE PROCEDURE st_PhanQuyen_Form_SelectAll_Hidden @Hidden bit
AS
SELECT * FROM tbPhanQuyen_Form WHERE Hidden = @Hidden ORDER BY ViTriRec, ID_Form
GO
CREATE PROCEDURE st_PhanQuyen_Form_SelectByID @ID_Form nvarchar(60)
AS
SELECT * FROM tbPhanQuyen_Form WHERE ID_Form = @ID_Form
GO
CREATE PROCEDURE st_PhanQuyen_Form_getIDbySTT @STT int
AS
SELECT MAX(ID_Form) FROM tbPhanQuyen_Form WHERE ViTriRec = @STT
GO
CREATE PROCEDURE st_PhanQuyen_Form_Insert @ViTriRec int, @ID_Form nvarchar(60), @ID_Module int, @DienGiai nvarchar(80), @Hidden bit
AS
INSERT INTO tbPhanQuyen_Form (ViTriRec, ID_Form, ID_Module, DienGiai, Hidden)
VALUES (@ViTriRec, @ID_Form, @ID_Module, @DienGiai, @Hidden)
GO
CREATE PROCEDURE st_PhanQuyen_Form_Update @ID_Form_find nvarchar(60), @ID_Form nvarchar(60), @ID_Module int, @DienGiai nvarchar(80)
AS
UPDATE tbPhanQuyen_Form SET ID_Form = @ID_Form, ID_Module = @ID_Module, DienGiai = @DienGiai
WHERE ID_Form = @ID_Form_find
GO
CREATE PROCEDURE st_PhanQuyen_Form_Update_Hidden @ID_Form nvarchar(60), @Hidden bit
AS
UPDATE tbPhanQuyen_Form SET Hidden = @Hidden WHERE ID_Form = @ID_Form
GO
CREATE PROCEDURE st_PhanQuyen_Form_Update_List @ViTriRec int, @ID_Form_find nvarchar(60)
AS
UPDATE tbPhanQuyen_Form SET ViTriRec = @ViTriRec WHERE ID_Form = @ID_Form_find
GO
CREATE PROCEDURE st_PhanQuyen_Form_Delete @ID_Form nvarchar(60)
AS
DELETE FROM tbPhanQuyen_Form WHERE ID_Form = @ID_Form
GO

-- tbPhanQuyen_NhomSuDung_Module
CREATE PROCEDURE st_PhanQuyen_NhomSuDung_Module_Count @Hidden bit
AS
SELECT COUNT(*) FROM tbPhanQuyen_NhomSuDung_Module WHERE Hidden = @Hidden
GO
CREATE PROCEDURE st_PhanQuyen_NhomSuDung_Module_Count_Key @ID int
AS
SELECT COUNT(*) FROM tbPhanQuyen_NhomSuDung_Module WHERE ID = @ID
GO
CREATE PROCEDURE st_PhanQuyen_NhomSuDung_Module_SelectAll_Key
AS
SELECT ID FROM tbPhanQuyen_NhomSuDung_Module ORDER BY ID
GO
CREATE PROCEDURE st_PhanQuyen_NhomSuDung_Module_SelectAll
AS
SELECT * FROM tbPhanQuyen_NhomSuDung_Module ORDER BY ID
GO
CREATE PROCEDURE st_PhanQuyen_NhomSuDung_Module_SelectAll_Hidden @Hidden bit
AS
SELECT * FROM tbPhanQuyen_NhomSuDung_Module WHERE Hidden = @Hidden ORDER BY ID
GO
CREATE PROCEDURE st_PhanQuyen_NhomSuDung_Module_SelectByID @ID int
AS
SELECT * FROM tbPhanQuyen_NhomSuDung_Module WHERE ID = @ID
GO
CREATE PROCEDURE st_PhanQuyen_NhomSuDung_Module_SelectBy_NhomSuDung_ID_Module @NhomSuDung int, @ID_Module int
AS
SELECT * FROM tbPhanQuyen_NhomSuDung_Module WHERE NhomSuDung = @NhomSuDung AND ID_Module = @ID_Module
GO
CREATE PROCEDURE st_PhanQuyen_NhomSuDung_Module_CountBy_NhomSuDung_ID_Module @NhomSuDung int, @ID_Module int
AS
SELECT COUNT(*) FROM tbPhanQuyen_NhomSuDung_Module WHERE NhomSuDung = @NhomSuDung AND ID_Module = @ID_Module
GO
CREATE PROCEDURE st_PhanQuyen_NhomSuDung_Module_SelectByNhomSuDung @NhomSuDung int, @Hidden bit
AS
SELECT * FROM tbPhanQuyen_NhomSuDung_Module WHERE NhomSuDung = @NhomSuDung AND Hidden = @Hidden ORDER BY ID_Module
GO
CREATE PROCEDURE st_PhanQuyen_NhomSuDung_Module_SelectByNhomSuDung_All @NhomSuDung int
AS
SELECT * FROM tbPhanQuyen_NhomSuDung_Module WHERE NhomSuDung = @NhomSuDung ORDER BY ID_Module
GO
CREATE PROCEDURE st_PhanQuyen_NhomSuDung_Module_CountByNhomSuDung @NhomSuDung nvarchar(20), @Hidden bit
AS
SELECT COUNT(*) FROM tbPhanQuyen_NhomSuDung_Module WHERE NhomSuDung = @NhomSuDung AND Hidden = @Hidden
GO
CREATE PROCEDURE st_PhanQuyen_NhomSuDung_Module_SelectByID_Module @ID_Module int, @Hidden bit
AS
SELECT * FROM tbPhanQuyen_NhomSuDung_Module WHERE ID_Module = @ID_Module AND Hidden = @Hidden ORDER BY NhomSuDung
GO
CREATE PROCEDURE st_PhanQuyen_NhomSuDung_Module_SelectByID_Module_All @ID_Module int
AS
SELECT * FROM tbPhanQuyen_NhomSuDung_Module WHERE ID_Module = @ID_Module ORDER BY NhomSuDung
GO
CREATE PROCEDURE st_PhanQuyen_NhomSuDung_Module_CountByID_Module @ID_Module nvarchar(20), @Hidden bit
AS
SELECT COUNT(*) FROM tbPhanQuyen_NhomSuDung_Module WHERE ID_Module = @ID_Module AND Hidden = @Hidden
GO
CREATE PROCEDURE st_PhanQuyen_NhomSuDung_Module_Insert @NhomSuDung int, @ID_Module int, @TruyCap bit, @Hidden bit
AS
INSERT INTO tbPhanQuyen_NhomSuDung_Module (ID, NhomSuDung, ID_Module, TruyCap, Hidden)
SELECT COALESCE(MAX(ID), 0) + 1, @NhomSuDung, @ID_Module, @TruyCap, @Hidden FROM tbPhanQuyen_NhomSuDung_Module
GO
CREATE PROCEDURE st_PhanQuyen_NhomSuDung_Module_Update @ID_find int, @NhomSuDung int, @ID_Module int, @TruyCap bit
AS
UPDATE tbPhanQuyen_NhomSuDung_Module SET NhomSuDung = @NhomSuDung, ID_Module = @ID_Module, TruyCap = @TruyCap
WHERE ID = @ID_find
GO
CREATE PROCEDURE st_PhanQuyen_NhomSuDung_Module_Update_Hidden @ID int, @Hidden bit
AS
UPDATE tbPhanQuyen_NhomSuDung_Module SET Hidden = @Hidden WHERE ID = @ID
GO
CREATE PROCEDURE st_PhanQuyen_NhomSuDung_Module_Delete @ID int
AS
DELETE FROM tbPhanQuyen_NhomSuDung_Module WHERE ID = @ID
GO

-- tbPhanQuyen_NhomSuDung_Form
CREATE PROCEDURE st_PhanQuyen_NhomSuDung_Form_SelectBy_ID_Form_NhomSuDung @ID_Form nvarchar(60), @NhomSuDung int
AS
SELECT * FROM tbPhanQuyen_NhomSuDung_Form WHERE ID_Form = @ID_Form AND NhomSuDung = @NhomSuDung
GO
CREATE PROCEDURE st_PhanQuyen_NhomSuDung_Form_CountBy_ID_Form_NhomSuDung @ID_Form nvarchar(60), @NhomSuDung int
AS
SELECT COUNT(*) FROM tbPhanQuyen_NhomSuDung_Form WHERE ID_Form = @ID_Form AND NhomSuDung = @NhomSuDung
GO
CREATE PROCEDURE st_PhanQuyen_NhomSuDung_Form_SelectByNhomSuDung_HAS_TENHOM_FROM @NhomSuDung int
AS
SELECT nf.ID, nf.NhomSuDung, nf.ID_Form, f.DienGiai, m.TenModule, nf.TruyCap, nf.ThayDoiDuLieu, nf.Hidden
FROM tbPhanQuyen_NhomSuDung_Form nf
INNER JOIN tbPhanQuyen_Form f ON f.ID_Form = nf.ID_Form
LEFT JOIN tbPhanQuyen_Module m ON m.ID_Module = f.ID_Module
WHERE nf.NhomSuDung = @NhomSuDung
ORDER BY f.ViTriRec, nf.ID_Form
GO
CREATE PROCEDURE st_PhanQuyen_NhomSuDung_Form_Insert @NhomSuDung int, @ID_Form nvarchar(60), @TruyCap bit, @ThayDoiDuLieu bit, @Hidden bit
AS
INSERT INTO tbPhanQuyen_NhomSuDung_Form (ID, NhomSuDung, ID_Form, TruyCap, ThayDoiDuLieu, Hidden)
SELECT COALESCE(MAX(ID), 0) + 1, @NhomSuDung, @ID_Form, @TruyCap, @ThayDoiDuLieu, @Hidden FROM tbPhanQuyen_NhomSuDung_Form
GO
CREATE PROCEDURE st_PhanQuyen_NhomSuDung_Form_Update @ID_find int, @NhomSuDung int, @ID_Form nvarchar(60), @TruyCap bit, @ThayDoiDuLieu bit
AS
UPDATE tbPhanQuyen_NhomSuDung_Form SET NhomSuDung = @NhomSuDung, ID_Form = @ID_Form, TruyCap = @TruyCap, ThayDoiDuLieu = @ThayDoiDuLieu
WHERE ID = @ID_find
GO
CREATE PROCEDURE st_PhanQuyen_NhomSuDung_Form_Delete @ID int
AS
DELETE FROM tbPhanQuyen_NhomSuDung_Form WHERE ID = @ID
GO
