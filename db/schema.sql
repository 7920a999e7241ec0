-- CRM database schema (SQL Server) for the tables and columns the add-ons read and write.
CREATE TABLE AD (
    DSN uniqueidentifier NOT NULL PRIMARY KEY,
    Kennung nvarchar(10),
    Name nvarchar(100),
    IDX_NAME nvarchar(254),
    Firma nvarchar(255),
    IDX_Firma nvarchar(254),
    Straße nvarchar(255),
    Ort nvarchar(255),
    LAND_PLZ nvarchar(255),
    Land nvarchar(255),
    Telefon nvarchar(4000),
    Fax nvarchar(40),
    Extra nvarchar(255),
    Anrede nvarchar(255),
    Anredekurz nvarchar(255),
    Briefanrede nvarchar(255),
    Email nvarchar(254),
    WeitEmail nvarchar(4000),
    Internet nvarchar(255),
    Notiz ntext,
    ACL ntext,
    TOUCH datetime,
    ANGELEGT datetime,
    ÄN_BEN_DSN uniqueidentifier,
    NEU_BEN_DSN uniqueidentifier,
    Stichwort nvarchar(255),
    Stichwort2 nvarchar(255),
    AD_DSN uniqueidentifier,
    FARCHIV int,
    SUCHNAME nvarchar(255),
    IDX_Name2 nvarchar(254),
    Postfach nvarchar(30),
    PF_PLZ nvarchar(50),
    Ortsteil nvarchar(100),
    Bank nvarchar(40),
    BLZ nvarchar(8),
    Kontonr nvarchar(20),
    IBAN nvarchar(34),
    BIC nvarchar(11),
    Gruppe ntext,
    LCID int,
    Achtung tinyint
);
CREATE TABLE ADMKM (
    DSN uniqueidentifier NOT NULL PRIMARY KEY,
    LINK_DSN uniqueidentifier,
    MKM_DSN uniqueidentifier
);
CREATE TABLE OBJ (
    DSN uniqueidentifier NOT NULL PRIMARY KEY,
    Kennung nvarchar(10),
    Intern nvarchar(255),
    Datei nvarchar(254),
    Stichwort nvarchar(255),
    OBJ_DSN uniqueidentifier,
    AD_ANBIETER_DSN uniqueidentifier,
    AD_KOLLEGE_DSN uniqueidentifier,
    NEU_BEN_DSN uniqueidentifier,
    EMSK_DSN uniqueidentifier,
    Notiz ntext,
    ACL ntext,
    Latitude float,
    Longitude float,
    Aktiv int,
    FArchiv int,
    EART int,
    Touch datetime,
    Angelegt datetime,
    PRIORITÄT int,
    ABTEILUNG int,
    ÄN_BEN_DSN uniqueidentifier,
    KOLLEGE_KENNUNG nvarchar(50),
    ANF_DSN uniqueidentifier,
    PROJEKTE_DSN uniqueidentifier
);
CREATE TABLE OBJDET (
    DSN uniqueidentifier NOT NULL PRIMARY KEY,
    OBJ_DSN uniqueidentifier,
    FLDART_DSN uniqueidentifier,
    FLDARTOP_DSN uniqueidentifier,
    Eingabe nvarchar(254),
    von_str nvarchar(254),
    bis_str nvarchar(254),
    von_num float,
    bis_num float,
    LINK_DSN uniqueidentifier,
    Muß bit,
    Gewichtung int,
    ACL ntext,
    EINGABE_LCID1033 nvarchar(255),
    EINGABE_LCID1034 nvarchar(255)
);
CREATE TABLE OBJMKM (
    DSN uniqueidentifier NOT NULL PRIMARY KEY,
    LINK_DSN uniqueidentifier,
    MKM_DSN uniqueidentifier
);
CREATE TABLE ANF (
    DSN uniqueidentifier NOT NULL PRIMARY KEY,
    KENNUNG nvarchar(10),
    AKTIV bit,
    AD_DSN uniqueidentifier,
    NEU_BEN_DSN uniqueidentifier,
    ÄN_BEN_DSN uniqueidentifier,
    EMSK_DSN uniqueidentifier,
    ANGELEGT datetime,
    TOUCH datetime,
    ABTEILUNG int,
    PRIORITÄT int,
    EART int,
    ACL ntext,
    MANUELL ntext,
    NOTIZ ntext,
    PROSPECTHEADLINE nvarchar(255),
    TRANSFER bit,
    FARCHIV int
);
CREATE TABLE ANFDET (
    DSN uniqueidentifier NOT NULL PRIMARY KEY,
    ANF_DSN uniqueidentifier,
    FLDART_DSN uniqueidentifier,
    FLDARTOP_DSN uniqueidentifier,
    Eingabe nvarchar(254),
    von_str nvarchar(254),
    bis_str nvarchar(254),
    von_num float,
    bis_num float,
    LINK_DSN uniqueidentifier,
    Muß bit,
    Gewichtung int,
    ACL ntext,
    intervalType int,
    EINGABE_LCID1033 nvarchar(255),
    EINGABE_LCID1034 nvarchar(255)
);
CREATE TABLE ANFMKM (
    DSN uniqueidentifier NOT NULL PRIMARY KEY,
    LINK_DSN uniqueidentifier,
    MKM_DSN uniqueidentifier
);
CREATE TABLE AKT (
    DSN uniqueidentifier NOT NULL PRIMARY KEY,
    Kennung nvarchar(10),
    Subject nvarchar(256),
    Notiz ntext,
    Stichwort1 nvarchar(50),
    Stichwort2 nvarchar(50),
    Art_Dsn uniqueidentifier,
    Ad_Dsn uniqueidentifier,
    Ad_B_Dsn uniqueidentifier,
    Obj_Dsn uniqueidentifier,
    Projekte_Dsn uniqueidentifier,
    Verträge_Dsn uniqueidentifier,
    AKTEN_DSN uniqueidentifier,
    akt_dsn uniqueidentifier,
    EMSK_DSN uniqueidentifier,
    NEU_Ben_DSN uniqueidentifier,
    ÄN_Ben_DSN uniqueidentifier,
    ANF_DSN uniqueidentifier,
    erledigt bit,
    datum datetime,
    datum_bis datetime,
    vorlage datetime,
    Angelegt datetime,
    Touch datetime,
    priorität int,
    Betrag float,
    km float,
    acl ntext,
    PERIODENINTERVALL int,
    PERIODENART int,
    fArchiv int,
    Ort nvarchar(255),
    mailto ntext,
    cc ntext,
    bcc ntext,
    mailfrom ntext,
    delivery_state int
);
CREATE TABLE AKTDET (
    DSN uniqueidentifier NOT NULL PRIMARY KEY,
    AKT_DSN uniqueidentifier,
    FLDART_DSN uniqueidentifier,
    FLDARTOP_DSN uniqueidentifier,
    Eingabe nvarchar(254),
    von_str nvarchar(254),
    bis_str nvarchar(254),
    von_num float,
    bis_num float,
    LINK_DSN uniqueidentifier,
    ACL ntext,
    EINGABE_LCID1033 nvarchar(255),
    EINGABE_LCID1034 nvarchar(255)
);
CREATE TABLE AKTMKM (
    DSN uniqueidentifier NOT NULL PRIMARY KEY,
    LINK_DSN uniqueidentifier,
    MKM_DSN uniqueidentifier,
    erledigt int
);
CREATE TABLE AKTENDET (
    DSN uniqueidentifier NOT NULL PRIMARY KEY,
    AKTEN_DSN uniqueidentifier,
    FLDART_DSN uniqueidentifier,
    FLDARTOP_DSN uniqueidentifier,
    Eingabe nvarchar(254),
    von_str nvarchar(254),
    bis_str nvarchar(254),
    von_num float,
    bis_num float,
    LINK_DSN uniqueidentifier
);
CREATE TABLE PROJEKTE (
    DSN uniqueidentifier NOT NULL PRIMARY KEY,
    Kennung nvarchar(10),
    Bezeichnung nvarchar(255),
    Stichwort nvarchar(255),
    Stichwort2 nvarchar(255),
    PROJEKTE_DSN uniqueidentifier,
    EMSK_DSN uniqueidentifier,
    Notiz ntext,
    ACL ntext,
    fArchiv int,
    Touch datetime,
    Angelegt datetime,
    ÄN_BEN_DSN uniqueidentifier,
    NEU_BEN_DSN uniqueidentifier,
    ABTEILUNG int,
    PRIORITÄT int
);
CREATE TABLE PROJEKTEDET (
    DSN uniqueidentifier NOT NULL PRIMARY KEY,
    PROJEKTE_DSN uniqueidentifier,
    FLDART_DSN uniqueidentifier,
    FLDARTOP_DSN uniqueidentifier,
    Eingabe nvarchar(254),
    von_str nvarchar(254),
    bis_str nvarchar(254),
    von_num float,
    bis_num float,
    LINK_DSN uniqueidentifier,
    ACL ntext,
    EINGABE_LCID1033 nvarchar(255),
    EINGABE_LCID1034 nvarchar(255)
);
CREATE TABLE PROJEKTEMKM (
    DSN uniqueidentifier NOT NULL PRIMARY KEY,
    LINK_DSN uniqueidentifier,
    MKM_DSN uniqueidentifier
);
CREATE TABLE Verträge (
    DSN uniqueidentifier NOT NULL PRIMARY KEY,
    Kennung nvarchar(10),
    EMSK_DSN uniqueidentifier,
    Notiz ntext,
    Touch datetime,
    Angelegt datetime,
    ÄN_BEN_DSN uniqueidentifier,
    NEU_BEN_DSN uniqueidentifier,
    Intern nvarchar(40),
    Vertragsnummer nvarchar(50),
    Aktiv tinyint,
    FArchiv int,
    AD_Nehmer_DSN uniqueidentifier,
    AD_Gesellschaft_DSN uniqueidentifier,
    AD_Vermittler_DSN uniqueidentifier
);
CREATE TABLE VerträgeDET (
    DSN uniqueidentifier NOT NULL PRIMARY KEY,
    Verträge_DSN uniqueidentifier,
    FLDART_DSN uniqueidentifier,
    FLDARTOP_DSN uniqueidentifier,
    Eingabe nvarchar(254),
    von_str nvarchar(254),
    bis_str nvarchar(254),
    von_num float,
    bis_num float,
    LINK_DSN uniqueidentifier,
    ACL ntext,
    EINGABE_LCID1033 nvarchar(255),
    EINGABE_LCID1034 nvarchar(255)
);
CREATE TABLE VerträgeMKM (
    DSN uniqueidentifier NOT NULL PRIMARY KEY,
    LINK_DSN uniqueidentifier,
    MKM_DSN uniqueidentifier
);
CREATE TABLE Details (
    DSN uniqueidentifier NOT NULL PRIMARY KEY,
    AD_DSN uniqueidentifier,
    EMSK_DSN uniqueidentifier,
    ÄN_BEN_DSN uniqueidentifier,
    NEU_BEN_DSN uniqueidentifier,
    Angelegt datetime,
    Touch datetime,
    FArchiv int,
    Notiz ntext,
    Oberbegriff nvarchar(50)
);
CREATE TABLE DetailsDET (
    DSN uniqueidentifier NOT NULL PRIMARY KEY,
    Details_DSN uniqueidentifier,
    FLDART_DSN uniqueidentifier,
    FLDARTOP_DSN uniqueidentifier,
    Eingabe nvarchar(254),
    von_str nvarchar(254),
    bis_str nvarchar(254),
    von_num float,
    bis_num float,
    LINK_DSN uniqueidentifier,
    ACL ntext,
    EINGABE_LCID1033 nvarchar(255),
    EINGABE_LCID1034 nvarchar(255)
);
CREATE TABLE Archiv (
    DSN uniqueidentifier NOT NULL PRIMARY KEY,
    AKT_DSN uniqueidentifier
);
CREATE TABLE FLDART (
    DSN uniqueidentifier NOT NULL PRIMARY KEY,
    Kürzel nvarchar(255),
    TYP int,
    AKTIV tinyint,
    BEZEXTERN nvarchar(255),
    FORMAT nvarchar(255),
    FORMATIERUNG nvarchar(255),
    PLAUSIBILITÄT nvarchar(255),
    INTERVALL bit,
    GEWICHTUNG int,
    SELEKTION bit,
    SELEKTIONSRELEVANT bit,
    FMUSS bit,
    Expose bit,
    SORTIERUNG nvarchar(255),
    OBJ bit,
    ANF bit,
    Details bit,
    Verträge bit,
    AKTEN bit,
    AKT bit,
    PROJEKTE bit,
    BEWOPT bit
);
CREATE TABLE FLDARTOP (
    DSN uniqueidentifier NOT NULL PRIMARY KEY,
    FLDART_DSN uniqueidentifier,
    BEZEICHNUNG nvarchar(255),
    WERT nvarchar(255),
    KURZ nvarchar(255)
);
CREATE TABLE EMSK (
    DSN uniqueidentifier NOT NULL PRIMARY KEY,
    NAME nvarchar(255),
    EART int,
    OBJEKT bit,
    INTERESSENT bit,
    Details bit,
    Verträge bit,
    AKTEN bit,
    AKT bit,
    PROJEKTE bit,
    AKTIV bit,
    ActiveState bit,
    TOUCH datetime,
    ANGELEGT datetime,
    lngFirmenNr int,
    GRUPPEN ntext,
    merge_targets ntext,
    NOTIZ ntext,
    VORBEL_NOTIZ ntext
);
CREATE TABLE EMSKDet (
    DSN uniqueidentifier NOT NULL PRIMARY KEY,
    EMSK_DSN uniqueidentifier,
    FLDART_DSN uniqueidentifier,
    PFLICHTFELD bit,
    BACKCOLOR int,
    FLDARTOP_FILTER ntext,
    DEFAULT_ACL ntext,
    QUICKSEL_ENABLED bit
);
CREATE TABLE MKM (
    DSN uniqueidentifier NOT NULL PRIMARY KEY,
    Merkmal nvarchar(50),
    KURZ nvarchar(5),
    GRUPPE nvarchar(254),
    AKTIV bit,
    BackColor int,
    FontColor int,
    AD bit,
    AKT bit,
    Verträge bit,
    Details bit,
    AKTEN bit,
    ANF bit,
    OBJ bit,
    BUSINESSPROCESS bit,
    PROJEKTE bit,
    Notiz ntext,
    SORTIERUNG nvarchar(10),
    BENUTZER nvarchar(50),
    ANGELEGT datetime,
    TOUCH datetime
);
CREATE TABLE BEN (
    DSN uniqueidentifier NOT NULL PRIMARY KEY,
    Name nvarchar(50),
    Login_Name nvarchar(50),
    PAßWORT nvarchar(200),
    AKTIV bit,
    CHEF int,
    STD_MKM1 uniqueidentifier,
    STD_MKM2 uniqueidentifier,
    STD_MKM3 uniqueidentifier,
    STD_MKM4 uniqueidentifier,
    STD_MKM5 uniqueidentifier,
    VOR_MKM1 uniqueidentifier,
    VOR_MKM2 uniqueidentifier,
    VOR_MKM3 uniqueidentifier,
    VOR_MKM4 uniqueidentifier,
    VOR_MKM5 uniqueidentifier,
    PALMPILOT_MKM1 uniqueidentifier,
    PALMPILOT_MKM2 uniqueidentifier,
    PALMPILOT_MKM3 uniqueidentifier,
    PALMPILOT_MKM4 uniqueidentifier,
    PALMPILOT_MKM5 uniqueidentifier,
    AD_DSN uniqueidentifier,
    TERMINART_DSN uniqueidentifier,
    SCANART_DSN uniqueidentifier,
    FAXART_DSN uniqueidentifier,
    PROFILE nvarchar(250),
    TelefonBuero nvarchar(250),
    TelefonFunk nvarchar(250),
    Fax nvarchar(250),
    Email nvarchar(250),
    Position nvarchar(250),
    Sonderinfo1 nvarchar(250),
    Sonderinfo2 nvarchar(250),
    Sonderinfo3 nvarchar(250),
    ID nvarchar(200),
    SIGNATUR ntext,
    SIGNATUR_HTML ntext,
    Touch datetime,
    Angelegt datetime,
    FVOR int,
    ABTEILUNGS_NR int,
    aktualisieren int,
    ZEILEN int,
    MODUL_G bit,
    MODUL_I bit,
    MODUL_V bit,
    MODUL_A bit,
    MODUL_H bit,
    MODUL_X bit,
    MODUL_O bit,
    MODUL_D bit,
    MODUL_R bit,
    MODUL_F bit,
    MODUL_N bit,
    MODUL_B bit,
    MODUL_S bit,
    MODUL_K bit,
    MODUL_E bit,
    FENSTER_CONNEX bit,
    WATCHOCR bit,
    DIENSTEADMIN bit,
    WATCHINDEXSERVER bit,
    WATCHCONNEX bit,
    WATCHNETSCAN bit,
    WATCHDAVID bit,
    FENSTER_FELDARTEN bit,
    FENSTER_IMPORT bit,
    GlobalChange bit,
    AllowDesignProcess bit,
    rechteschablonen ntext
);
CREATE TABLE Gruppen (
    DSN uniqueidentifier NOT NULL PRIMARY KEY,
    GruppenName nvarchar(255),
    Mitglieder ntext
);
CREATE TABLE BLOB (
    DSN uniqueidentifier NOT NULL PRIMARY KEY,
    Blob image,
    dtmFileDate datetime,
    strSourceFilename nvarchar(500),
    lngSize int,
    lngTyp int,
    mail_attachment bit,
    uidLINK_DSN uniqueidentifier,
    strLinkTable nvarchar(20),
    strFulltext ntext,
    blnFullTextIsUptoDate bit
);
CREATE TABLE ContactType (
    DSN uniqueidentifier NOT NULL PRIMARY KEY,
    AD_DSN uniqueidentifier,
    Preferred int,
    Telephone bit,
    EMail bit,
    Letter bit,
    Fax bit
);
CREATE TABLE STD (
    DSN uniqueidentifier NOT NULL PRIMARY KEY,
    MMDateiLang nvarchar(255),
    MMDateiKurz nvarchar(255),
    Firma1Internet nvarchar(255),
    Anrede ntext,
    Kennung_Akt nvarchar(255),
    Kennung_Ad nvarchar(255),
    Kennung_Anf nvarchar(255),
    Kennung_Obj nvarchar(255),
    Kennung_Projekte nvarchar(255),
    PRIORITAET ntext,
    Abteilungen ntext,
    LISTE_AB int,
    KURZ_AB int,
    LANG_AB int,
    WÄHRUNG nvarchar(255),
    KURZEXPOSESBUCHEN int,
    LAND nvarchar(255)
);
CREATE TABLE INI (
    Type int,
    Section nvarchar(50),
    [Key] nvarchar(50),
    BEN_DSN uniqueidentifier,
    TOUCH datetime,
    Value ntext
);
CREATE TABLE Version (
    Version int
);
CREATE TABLE BusinessProcess (
    DSN uniqueidentifier NOT NULL PRIMARY KEY,
    BusinessProcessName nvarchar(250),
    StartActivityType_DSN uniqueidentifier,
    DoAfterProcess_DSN uniqueidentifier,
    NewVersionOfProcess_DSN uniqueidentifier,
    ÄN_Ben_DSN uniqueidentifier,
    NEU_Ben_DSN uniqueidentifier,
    AttachmentFileName nvarchar(400),
    NavigatorIcon bit,
    ValidFrom datetime,
    ValidTo datetime,
    Touch datetime,
    Angelegt datetime,
    acl ntext,
    Note ntext,
    ACLforAKT ntext,
    fArchiv int,
    MinDurationInDays int
);
CREATE TABLE BusinessProcessUserGroup (
    BusinessProcess_DSN uniqueidentifier NOT NULL,
    UserGroup_DSN uniqueidentifier NOT NULL,
    PRIMARY KEY (BusinessProcess_DSN, UserGroup_DSN)
);
CREATE TABLE BusinessProcessStartMKM (
    DSN uniqueidentifier NOT NULL PRIMARY KEY,
    LINK_DSN uniqueidentifier,
    MKM_DSN uniqueidentifier
);
CREATE TABLE BusinessProcessStep (
    DSN uniqueidentifier NOT NULL PRIMARY KEY,
    BusinessProcess_DSN uniqueidentifier,
    ActivityType_DSN uniqueidentifier,
    ÄN_Ben_DSN uniqueidentifier,
    NEU_Ben_DSN uniqueidentifier,
    ActivitySubject nvarchar(250),
    ActivityKeyword nvarchar(50),
    ActivityNote nvarchar(4000),
    Comment ntext,
    ShowInTodoListInSec bigint,
    MustBeDoneInSec bigint,
    SetDateFromTodayInXSec bigint,
    CharacteristicPlaceholder nvarchar(4000),
    DoneMessage nvarchar(1000),
    HtmlTemplateFileName nvarchar(400),
    Address1LinkPlaceholder nvarchar(100),
    Address2LinkPlaceholder nvarchar(100),
    StepType int,
    Touch datetime,
    Angelegt datetime
);
CREATE TABLE BusinessProcessStepMKM (
    DSN uniqueidentifier NOT NULL PRIMARY KEY,
    LINK_DSN uniqueidentifier,
    MKM_DSN uniqueidentifier
);
CREATE TABLE BusinessProcessStepAttachment (
    DSN uniqueidentifier NOT NULL PRIMARY KEY,
    BusinessProcessSteps_DSN uniqueidentifier,
    FileName nvarchar(255),
    Type int
);
CREATE TABLE BusinessProcessStepParent (
    BusinessProcessStep_DSN uniqueidentifier NOT NULL,
    ParentBusinessProcessStep_DSN uniqueidentifier NOT NULL,
    PRIMARY KEY (BusinessProcessStep_DSN, ParentBusinessProcessStep_DSN)
);
CREATE TABLE BusinessProcessActive (
    DSN uniqueidentifier NOT NULL PRIMARY KEY,
    BusinessProcess_DSN uniqueidentifier,
    Start_Activity_DSN uniqueidentifier,
    Start_User_DSN uniqueidentifier,
    Start_Date datetime,
    State int
);
CREATE TABLE BusinessProcessStepActive (
    DSN uniqueidentifier NOT NULL PRIMARY KEY,
    Activity_DSN uniqueidentifier,
    BusinessProcessActive_DSN uniqueidentifier,
    BusinessProcessStep_DSN uniqueidentifier,
    Done_User_DSN uniqueidentifier,
    SuccessorBusinessProcessStep_DSN uniqueidentifier,
    Done_Date datetime,
    MustBeDoneUntil datetime,
    SentOverdueMessage bit
);
CREATE TABLE Aktivitätenarten (
    DSN uniqueidentifier NOT NULL PRIMARY KEY,
    Name nvarchar(255),
    Kurz nvarchar(255),
    Default_Views nvarchar(255),
    Notiz ntext,
    Priorität int,
    BackColor int,
    FontColor int,
    PERIODENINTERVALL int,
    PERIODENART int,
    aktiv bit,
    Kalender bit,
    Erledigt bit,
    Ohne_Uhrzeit bit,
    QuickAkt bit,
    Kosten float,
    Km float,
    Vorlage float,
    Minuten float,
    default_emsk_dsn uniqueidentifier
);
CREATE TABLE AktivitätenStatus (
    DSN uniqueidentifier NOT NULL PRIMARY KEY,
    Name nvarchar(255),
    Wert int
);
CREATE TABLE CustomMapping (
    DSN uniqueidentifier NOT NULL PRIMARY KEY,
    Name nvarchar(255),
    Entity_Name nvarchar(255),
    LINK_DSN uniqueidentifier
);
CREATE TABLE PREFERENCE (
    DSN uniqueidentifier NOT NULL PRIMARY KEY,
    NAME nvarchar(255),
    Value nvarchar(255)
);
CREATE TABLE POSTPLZ (
    DSN uniqueidentifier NOT NULL PRIMARY KEY,
    PLZ nvarchar(255),
    ALORT int,
    Vorwahl nvarchar(255)
);
CREATE TABLE POSTORTE (
    DSN uniqueidentifier NOT NULL PRIMARY KEY,
    ALORT int,
    ONAME nvarchar(255),
    OZUSATZ nvarchar(255)
);
CREATE TABLE DEV (
    DSN uniqueidentifier NOT NULL PRIMARY KEY,
    KÜRZEL nvarchar(255),
    ENTSPRECHEN float
);
CREATE TABLE MlsObject (
    estateDsn uniqueidentifier NOT NULL,
    mlsDsn uniqueidentifier NOT NULL,
    PRIMARY KEY (estateDsn, mlsDsn)
);
INSERT INTO Version (Version) VALUES (301);
INSERT INTO STD (DSN, Anrede) VALUES ('5D1E4A2C-0B7F-4C1D-9E3A-6F2B8C9D0E11', N'Herr
Frau
Firma');
