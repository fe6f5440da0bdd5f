-- Tables of the registration system (PostgreSQL). Unquoted names, as the given SQL uses them;
-- the connection string's Search Path=dbo lets both dbo.x and x resolve.
CREATE SCHEMA IF NOT EXISTS dbo;
SET search_path TO dbo;

CREATE TABLE edu_College (ID serial PRIMARY KEY, Name text, Abstract text, Logo text, Banner text,
    Circumstances text, RecruitStudents text, WeiXin text, EwmImg text, WeiXinUrl text,
    Status int NOT NULL DEFAULT 0, CreateDate timestamp, UpdateDate timestamp);
CREATE TABLE edu_CollegeArea (ID serial PRIMARY KEY, CollegeID int NOT NULL, CollegeAreaName text);
CREATE TABLE edu_CollegeFaculty (ID serial PRIMARY KEY, CollegeID int NOT NULL, CollegeFacultyName text);
CREATE TABLE edu_CollegeGrade (ID serial PRIMARY KEY, CollegeID int NOT NULL, Grade text);
CREATE TABLE edu_CollegeMajor (ID serial PRIMARY KEY, CollegeID int NOT NULL, CollegeFacultyID int NOT NULL, MajorName text);
CREATE TABLE edu_CollegeRegisterInfo (ID serial PRIMARY KEY, CollegeID int NOT NULL, Name int, StudentCode int,
    Phone int, QQ int, WeiXin int, Email int, CardID int, Area int, HighSchool int, Captain int, Status int);
CREATE TABLE edu_CollegeRegisterQuestion (ID serial PRIMARY KEY, CollegeID int NOT NULL, Question text);
CREATE TABLE edu_HighSchool (ID serial PRIMARY KEY, SchoolName text, Province text, City text, Area text);

CREATE TABLE mem_User (ID serial PRIMARY KEY, LoginName text, Password text, RealName text, Phone text,
    Logo text, Sex int, Status int, IsLocked int, LoginCount int, LoginDate timestamp, CollegeId int,
    CollegeName text, DivideMoney numeric(18,2), CreateDate timestamp);
CREATE TABLE mem_Role (ID serial PRIMARY KEY, RoleName text);
CREATE TABLE mem_UserRole (UserID int NOT NULL, RoleID int NOT NULL, PRIMARY KEY (UserID, RoleID));
CREATE TABLE mem_PhoneVerify (ID serial PRIMARY KEY, Phone text, Code text, IsUse int, ItemType int,
    Status int, CreateDate timestamp);
CREATE TABLE mem_Volunteer (ID serial PRIMARY KEY, UserID int NOT NULL DEFAULT 0, Year int, School text,
    CollegeArea text, CollegeFaculty text, CollegeMajor text, CollegeGrade text, StudentCode text, Name text,
    Sex int, CardID text, Phone text, WeiXin text, QQ text, Email text, TargetProvince text, TargetCity text,
    TargetArea text, HighSchool text, IsApplyCaptain int, IsCaptain int, IsAdjustment int, IsRegister int,
    Remarks text, FZPerson text, Status int, CreateDate timestamp, UpdateDate timestamp);
CREATE TABLE mem_VolunteerQuestion (ID serial PRIMARY KEY, VolunteerID int NOT NULL, QuestionID int,
    Question text, Answer text);

CREATE TABLE shop_Material (ID serial PRIMARY KEY, Title text, PathUrl text, CollegeID int, Remarks text,
    Sort int, Status int, CreateDate timestamp);

CREATE TABLE sys_SiteConfig (ID serial PRIMARY KEY, VolunteerYear int, CollegeName text);

-- What the code reads and nothing creates: the site's settings and its college (with the
-- registration info that CollegeSchoolEdit.AddRegInfo gives a new college), the roles that
-- AdminEdit lists, and the first administrator (login admin, password admin123).
INSERT INTO edu_College (Name, Abstract, Status, CreateDate, UpdateDate) VALUES ('示例大学', '', 1, now(), now());
INSERT INTO edu_CollegeRegisterInfo (CollegeID, Name, StudentCode, Phone, QQ, WeiXin, Email, CardID, Area, HighSchool, Captain, Status)
    VALUES (1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1);
INSERT INTO sys_SiteConfig (VolunteerYear, CollegeName) VALUES (2026, '示例大学');
INSERT INTO mem_Role (RoleName) VALUES ('超级管理员'), ('学校管理员');
INSERT INTO mem_User (LoginName, Password, RealName, Phone, Sex, Status, IsLocked, LoginCount, LoginDate, CollegeId, CreateDate)
    VALUES ('admin', '240be518fabd2724ddb6f04eeb1da5967448d7e831c08c8fa822809f74c720a9', '管理员', '', 0, 1, 0, 0, now(), 0, now());
INSERT INTO mem_UserRole (UserID, RoleID) VALUES (1, 1);
