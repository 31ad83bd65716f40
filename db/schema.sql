/* =====================================================================
   db/schema.sql - the database schema of the project (Microsoft SQL Server)

   Every table, view and stored procedure that the code in src/ uses on
   the central server (System.Data.SqlClient), for firm code 001, with
   only the columns that code reads or writes.  No data rows: in
   particular LANRERO_LICENCE stays empty, so the licence check at login
   refuses every terminal until an administrator adds the licence row.

   Dialect kept deliberately small (the SQLite stand-in loads this file
   through a T-SQL rewrite): batches end with a line holding only GO; no
   foreign keys, indexes or schemas; procedures hold plain statements.

   Keys: INT IDENTITY(1,1) where the code inserts rows without an ID
   (and mostly reads the new ID back with SCOPE_IDENTITY()); INT NOT NULL
   PRIMARY KEY for master data the terminal only reads.
   Quantities and multipliers are FLOAT (MIKTAR * CARPAN2 / CARPAN1 must
   never become an integer division).  SAAT columns hold the time as an INT
   (clsTools.SaatiSayiya).
   GUIDs are NVARCHAR: NEWID() converts implicitly, and some inserts give an
   empty string.

   Callers: names of files under src/ (parent folder added where a file name
   occurs more than once).
   ===================================================================== */


/* ---------------------------------------------------------------------
   Global tables (no firm prefix)
   --------------------------------------------------------------------- */

-- Users. Callers: Kullanici.cs (login, badge login), clsYazdir.cs, clsDepoSayimlari.cs
CREATE TABLE LANRERO_KULLANICILAR (
    ID            INT           NOT NULL PRIMARY KEY,
    KULLANICI_ADI NVARCHAR(50)  NULL,
    SIFRESI       NVARCHAR(50)  NULL,
    UNVAN         NVARCHAR(100) NULL,
    DURUMU        BIT           NOT NULL DEFAULT 1,   -- KullaniciGirisi.cs refuses the login when 0
    FIRMA_ID      INT           NULL,
    DEPO_ID       INT           NULL,
    ADMIN_        BIT           NOT NULL DEFAULT 0,
    REAL_TIME     BIT           NOT NULL DEFAULT 0,
    TURU          INT           NOT NULL DEFAULT 1    -- only TURU = 1 may log in
);
GO

-- General parameters, one row. Callers: Kullanici.cs
CREATE TABLE LANRERO_GENEL_PARAMETRELER (
    VIRGULDENSONRAHANE                  INT NOT NULL DEFAULT 2,   -- decimals, used in CONVERT(DECIMAL(18,n), ...)
    NEGATIF_STOK_KONTROLU               BIT NOT NULL DEFAULT 0,
    LOT_TAKIBINDE_TARIH_KONTROLU_OLACAK BIT NOT NULL DEFAULT 0
);
GO

-- Firms; KODU is the code in the LANRERO_{KODU}_... names. Callers: Kullanici.cs
CREATE TABLE LANRERO_FIRMALAR (
    ID           INT           NOT NULL PRIMARY KEY,
    KODU         NVARCHAR(10)  NOT NULL,
    FIRMA_UNVANI NVARCHAR(250) NULL
);
GO

-- Warehouses. Callers: Kullanici.cs, clsDepoFisleri.cs, clsBasitFisler.cs, clsTeslimatIslemleri.cs,
-- clsYazdir.cs, frmCikisIslemleri.cs, frmListe.cs, _UrunBilgisi/frmUrunBilgisi.cs
-- (must not get AMBAR_ID, FIS_NO, TARIH, SAAT, MIKTAR or TRANSFER_YONU: used unqualified in joins)
CREATE TABLE LANRERO_AMBARLAR (
    ID                INT           NOT NULL PRIMARY KEY,
    KODU              NVARCHAR(50)  NULL,
    ACIKLAMASI        NVARCHAR(100) NULL,
    FIRMA_ID          INT           NULL,
    ADRESLEMELI_TAKIP BIT           NOT NULL DEFAULT 0,
    LOGO_KODU         NVARCHAR(50)  NULL,
    AKTIF_MI          BIT           NOT NULL DEFAULT 1
);
GO

-- Program versions on the central server; the newest row is offered as an update. Callers: clsTerminal.cs
CREATE TABLE LANRERO_VERSIYONLAR (
    ID             INT IDENTITY(1,1) PRIMARY KEY,
    VERSIYON       DECIMAL(18,2) NOT NULL,
    NOTLAR         NVARCHAR(MAX) NULL,
    KURULUM_ADRESI NVARCHAR(500) NULL    -- where setup.cab is fetched from
);
GO

-- Terminals that have logged in. Callers: KullaniciGirisi.cs (licence check)
CREATE TABLE LANRERO_EL_TERMINAL (
    ID            INT IDENTITY(1,1) PRIMARY KEY,
    TerminalBilgi NVARCHAR(50) NULL
);
GO

-- Number of licensed terminals. Left empty on purpose. Callers: KullaniciGirisi.cs
CREATE TABLE LANRERO_LICENCE (
    ELTER INT NOT NULL
);
GO

-- Document-number templates (per firm and document type). Callers: clsEkleme.cs
CREATE TABLE LANRERO_NUMARA_SABLONU (
    ID          INT          NOT NULL PRIMARY KEY,
    FIRMA_ID    INT          NOT NULL,
    FIS_NO      INT          NOT NULL,   -- the document TYPE the template is for
    SIRA        INT          NOT NULL,
    UZUNLUK     INT          NOT NULL,
    M_S         INT          NOT NULL,   -- 1 = number part
    BOSLUK      NVARCHAR(1)  NOT NULL,   -- pad character; Convert.ToChar needs exactly one
    ARTACAK     BIT          NOT NULL,
    BOSLUK_YONU INT          NOT NULL,   -- 1 = pad left
    VERI        NVARCHAR(50) NULL        -- current value; UPDATE ... SET VERI = <int>
);
GO

-- Address hierarchy ALANLAR > CADDELER > KAPILAR > KATLAR > BOLUMLER.
-- Callers: clsDepoSayimlari.cs, KABUL/frmAdresBilgisi.cs, SEVKIYAT/frmAdresBilgisi.cs,
-- DepoFisleri/frmAdresBilgisi.cs; view ADRESLER
-- (BARKOD exists only in LANRERO_BOLUMLER: it is used unqualified in the 5-table joins)
CREATE TABLE LANRERO_ALANLAR (
    ID         INT           NOT NULL PRIMARY KEY,
    ACIKLAMASI NVARCHAR(100) NULL,
    AMBAR_ID   INT           NOT NULL
);
GO
CREATE TABLE LANRERO_CADDELER (
    ID         INT           NOT NULL PRIMARY KEY,
    ACIKLAMASI NVARCHAR(100) NULL,
    ALAN_ID    INT           NOT NULL
);
GO
CREATE TABLE LANRERO_KAPILAR (
    ID         INT           NOT NULL PRIMARY KEY,
    ACIKLAMASI NVARCHAR(100) NULL,
    CADDE_ID   INT           NOT NULL
);
GO
CREATE TABLE LANRERO_KATLAR (
    ID         INT           NOT NULL PRIMARY KEY,
    ACIKLAMASI NVARCHAR(100) NULL,
    KAPI_ID    INT           NOT NULL
);
GO
CREATE TABLE LANRERO_BOLUMLER (
    ID         INT           NOT NULL PRIMARY KEY,   -- the address ID (ADRESID / ADRES_ID / BOLUM_ID elsewhere)
    ACIKLAMASI NVARCHAR(100) NULL,
    KAT_ID     INT           NOT NULL,
    BARKOD     NVARCHAR(50)  NULL
);
GO


/* ---------------------------------------------------------------------
   Firm 001: master data
   --------------------------------------------------------------------- */

-- Categories; TUR = 2 are the project codes of the slip screens.
-- Callers: clsDepoFisleri.cs, clsBasitFisler.cs, clsEkleme.cs, clsIslemler.cs, clsKontrolluIslemler.cs,
-- clsDepoSayimlari.cs, _UrunBilgisi/frmUrunBilgisi.cs, DepoFisleri/frmAdresBilgisi.cs; view LotListesi001
CREATE TABLE LANRERO_001_KATEGORI (
    ID       INT           NOT NULL PRIMARY KEY,
    KODU     NVARCHAR(50)  NULL,   -- string: the code adds a SEÇİNİZ row to this result
    ACIKLAMA NVARCHAR(250) NULL,
    TUR      INT           NULL
);
GO

-- Items. Callers: clsDepoFisleri.cs, clsBasitFisler.cs, clsEkleme.cs, clsIslemler.cs, clsKontrolluIslemler.cs,
-- clsTeslimatIslemleri.cs, clsTransferGirisi.cs, clsYazdir.cs, clsDepoSayimlari.cs,
-- _UrunBilgisi/frmUrunBilgisi.cs, DepoFisleri/frmAdresBilgisi.cs; view LotListesi001
CREATE TABLE LANRERO_001_MALZEME (
    ID          INT           NOT NULL PRIMARY KEY,
    KODU        NVARCHAR(50)  NULL,
    ACIKLAMASI  NVARCHAR(250) NULL,
    URETICIKODU NVARCHAR(50)  NULL,
    KATEGORI_ID INT           NULL,
    ANABIRIM_ID INT           NULL,   -- main unit, a LANRERO_001_MALZEME_BIRIMI.ID
    SERI_LOT    BIT           NOT NULL DEFAULT 0,
    KRITIK_STOK BIT           NOT NULL DEFAULT 0
);
GO

-- Units of an item: quantity in main unit = MIKTAR * CARPAN2 / CARPAN1.
-- Callers: nearly every screen (clsDepoFisleri.cs, clsBasitFisler.cs, clsEkleme.cs, clsIslemler.cs,
-- clsKontrolluIslemler.cs, clsTeslimatIslemleri.cs, clsTransferGirisi.cs, clsYazdir.cs, clsDepoSayimlari.cs,
-- frmLotSayim.cs, frmTransferKabul.cs, frmAnaSayfa.cs, frmAdreslerarasiTransfer.cs, KABUL/frmAnaForm.cs,
-- SEVKIYAT/frmAnaForm.cs, SEVKIYAT/frmAdresBilgisi.cs, DepoFisleri/frmAdresBilgisi.cs, _UrunBilgisi/frmUrunBilgisi.cs);
-- views LotListesi001, LANRERO_VW_001_STOK
CREATE TABLE LANRERO_001_MALZEME_BIRIMI (
    ID      INT          NOT NULL PRIMARY KEY,   -- ComboBox ValueMember in frmLotSayim.cs: keep INT
    ITEM_ID INT          NOT NULL,
    KODU    NVARCHAR(20) NULL,
    CARPAN1 FLOAT        NOT NULL DEFAULT 1,
    CARPAN2 FLOAT        NOT NULL DEFAULT 1
);
GO

-- Barcodes of item units. Callers: clsDepoFisleri.cs, clsBasitFisler.cs, clsIslemler.cs,
-- clsKontrolluIslemler.cs, clsDepoSayimlari.cs, _UrunBilgisi/frmUrunBilgisi.cs
CREATE TABLE LANRERO_001_BARKOD (
    ID       INT          NOT NULL PRIMARY KEY,
    ITEM_ID  INT          NOT NULL,
    BIRIM_ID INT          NOT NULL,
    BARKOD   NVARCHAR(50) NOT NULL
);
GO

-- Critical stock level per item and warehouse. Callers: clsDepoFisleri.cs, clsBasitFisler.cs, clsStok.cs
CREATE TABLE LANRERO_001_KRITIK_STOK (
    ITEM_ID  INT   NOT NULL,
    AMBAR_ID INT   NOT NULL,
    MIKTAR   FLOAT NOT NULL
);
GO

-- Customers / suppliers. Callers: clsIslemler.cs, clsKontrolluIslemler.cs, clsYazdir.cs, frmSevkiyatIslemi.cs
CREATE TABLE LANRERO_001_CARILER (
    ID         INT           NOT NULL PRIMARY KEY,
    KODU       NVARCHAR(50)  NULL,
    ACIKLAMASI NVARCHAR(250) NULL
);
GO

-- Extra-charge definitions. Callers: clsEkleme.cs
CREATE TABLE LANRERO_001_EKSTRA (
    ID         INT           NOT NULL PRIMARY KEY,
    ACIKLAMASI NVARCHAR(100) NULL
);
GO


/* ---------------------------------------------------------------------
   Firm 001: orders and shipments (read by the terminal; loaded quantities updated)
   --------------------------------------------------------------------- */

-- Order headers. Callers: clsEkleme.cs, clsIslemler.cs, clsKontrolluIslemler.cs, clsTeslimatIslemleri.cs,
-- clsYazdir.cs, frmTeslimatIslemleri.cs, SEVKIYAT/frmAnaForm.cs
CREATE TABLE LANRERO_001_SIPARIS_B (
    ID                 INT           NOT NULL PRIMARY KEY,
    FIS_NO             NVARCHAR(50)  NULL,
    BELGE_NO           NVARCHAR(50)  NULL,
    ACIKLAMASI         NVARCHAR(500) NULL,
    CARI_ID            INT           NULL,
    SEVKIYAT_ID        INT           NULL,
    TARIH              DATETIME      NULL,
    SAAT               INT           NULL,
    AMBAR_ID           INT           NULL,
    MUSTERI_SIPARIS_NO NVARCHAR(50)  NULL,
    TESLIM_TARIHI      DATETIME      NULL,
    GECERLILIK_SURESI  INT           NULL,
    TUR                INT           NULL,
    KATEGORI_ID        INT           NULL,
    DEPO_PERSONELI     INT           NULL,   -- user the order is assigned to
    BIREBIR            BIT           NOT NULL DEFAULT 0,
    REZERVE_AYIR       BIT           NOT NULL DEFAULT 0,
    MANUEL_KAPAT       BIT           NOT NULL DEFAULT 0,   -- filtered = 0
    IPTAL_EDEN         INT           NULL,
    SILEN_KULLANICI    INT           NULL
);
GO

-- Order lines. Callers: clsEkleme.cs, clsIslemler.cs, clsKontrolluIslemler.cs, clsTeslimatIslemleri.cs,
-- clsYazdir.cs, frmSevkiyatIslemi.cs (YUKLENEN_MIKTAR = YUKLENEN_MIKTAR + @mkt)
CREATE TABLE LANRERO_001_SIPARIS_S (
    ID                      INT          NOT NULL PRIMARY KEY,
    BASLIK_ID               INT          NOT NULL,
    ITEM_ID                 INT          NOT NULL,
    BIRIM_ID                INT          NOT NULL,
    MIKTAR                  FLOAT        NOT NULL DEFAULT 0,
    YUKLENEN_MIKTAR         FLOAT        NOT NULL DEFAULT 0,
    BIRIM_FIYAT             FLOAT        NULL,
    TUTAR                   FLOAT        NULL,
    INDIRIM_TURU            BIT          NULL,
    INDIRIM                 FLOAT        NULL,
    KDV                     FLOAT        NULL,
    KDV_ORAN                FLOAT        NULL,
    MUSTERI_STOK_KODU       NVARCHAR(50) NULL,
    TESLIM_TARIHI           DATETIME     NULL,
    STHAR_DOVFIAT           FLOAT        NULL,
    STHAR_DOVTIP            FLOAT        NULL,
    REZERVE_AYRILACAK_MKT   FLOAT        NULL,
    REZERV_SIPARIS_SATIR_ID INT          NULL
);
GO

-- Extra charges of an order. Callers: clsEkleme.cs
CREATE TABLE LANRERO_001_S_EKSTRALAR (
    ID        INT   NOT NULL PRIMARY KEY,
    FIS_ID    INT   NOT NULL,   -- LANRERO_001_SIPARIS_B.ID
    EKSTRA_ID INT   NOT NULL,
    TUTAR     FLOAT NULL,
    DURUM     BIT   NOT NULL DEFAULT 0
);
GO

-- Shipment headers. Callers: frmSevkiyatIslemi.cs (must not get a KODU column), frmSevkiyatModulu.cs
CREATE TABLE LANRERO_001_SEVKIYAT_B (
    ID         INT           NOT NULL PRIMARY KEY,
    ACIKLAMASI NVARCHAR(500) NULL,
    CARI_ID    INT           NULL,
    AMBAR_ID   INT           NULL,   -- LANRERO_AMBARLAR.ID: the plans a warehouse's users see
    EK1        NVARCHAR(100) NULL,
    EK2        NVARCHAR(100) NULL,
    EK3        NVARCHAR(100) NULL
);
GO

-- Shipment lines. Callers: clsKontrolluIslemler.cs, frmSevkiyatIslemi.cs (OKUTULAN_M = @mkt + OKUTULAN_M)
CREATE TABLE LANRERO_001_SEVKIYAT_S (
    ID           INT   NOT NULL PRIMARY KEY,
    BID          INT   NOT NULL,   -- LANRERO_001_SEVKIYAT_B.ID
    SIPARIS_S_ID INT   NULL,
    SIPARIS_B_ID INT   NULL,
    ITEM_ID      INT   NOT NULL,
    BIRIM_ID     INT   NOT NULL,
    MIKTAR       FLOAT NOT NULL DEFAULT 0,
    OKUTULAN_M   FLOAT NOT NULL DEFAULT 0
);
GO

-- Lots of a shipment line. Callers: FRMSevkiyatLotlari.cs
CREATE TABLE LANRERO_001_SEVKIYAT_LOTLARI (
    SATIR_ID INT          NOT NULL,
    LOT_NO   NVARCHAR(50) NULL,
    MIKTAR   FLOAT        NULL,
    SKT      DATETIME     NULL
);
GO

-- Lots picked for a delivery, kept between sessions. Callers: clsTeslimatIslemleri.cs
CREATE TABLE LANRERO_001_SEVKIYAT_LOTLU_ARA_KAYIT (
    ID         INT IDENTITY(1,1) PRIMARY KEY,
    SiparisBID INT           NULL,
    SiparisSID INT           NULL,
    Gui        NVARCHAR(50)  NULL,
    LotNo      NVARCHAR(50)  NULL,
    Miktar     DECIMAL(18,4) NULL,   -- C# decimal in and out
    AdresID    INT           NULL,
    AdresKodu  NVARCHAR(100) NULL,
    Adres      NVARCHAR(250) NULL,
    UrunID     INT           NULL,
    UrunKodu   NVARCHAR(50)  NULL
);
GO


/* ---------------------------------------------------------------------
   Firm 001: transfer requests between warehouses
   --------------------------------------------------------------------- */

-- Request headers. Callers: frmListe.cs, frmAnaSayfa.cs (TRANSFER_YONU only here: used unqualified)
CREATE TABLE LANRERO_001_AMBARLARARASI_TALEP_B (
    ID                      INT          NOT NULL PRIMARY KEY,
    FIS_NO                  NVARCHAR(50) NULL,
    BELGE_NO                NVARCHAR(50) NULL,
    TARIH                   DATETIME     NULL,   -- grid column formatted dd/MM/yyyy
    AMBAR_ID1               INT          NULL,   -- requesting warehouse
    AMBAR_ID2               INT          NULL,   -- shipping warehouse
    TRANSFER_YONU           INT          NULL,
    TalepKapali             BIT          NOT NULL DEFAULT 0,
    FAZLA_GONDERIMI_ENGELLE BIT          NOT NULL DEFAULT 0,
    URETIMDEN_GONDERILDI    BIT          NOT NULL DEFAULT 0
);
GO

-- Request lines. Callers: frmListe.cs, clsKabulIslemleri.cs (TalepSatirlar)
CREATE TABLE LANRERO_001_AMBARLARARASI_TALEP_S (
    ID             INT   NOT NULL PRIMARY KEY,
    BASLIK_ID      INT   NOT NULL,
    ITEM_ID        INT   NULL,
    BIRIM_ID       INT   NULL,
    ISTENEN_MIKTAR FLOAT NOT NULL DEFAULT 0
);
GO

-- Staff assigned to a request. Callers: frmListe.cs
CREATE TABLE LANRERO_001_AMBAR_TRANSFER_PERSONEL (
    TD_FIS_ID   INT NOT NULL,   -- LANRERO_001_AMBARLARARASI_TALEP_B.ID
    PERSONEL_ID INT NOT NULL
);
GO


/* ---------------------------------------------------------------------
   Firm 001: slips written by the terminal (header, lines, lots, shelf lines)
   --------------------------------------------------------------------- */

-- Slip headers; TUR is the slip type (1, 2, 30 in; 5, 6, 31 out; 3 receipt; 7, 8 delivery;
-- 5152 / 2223 transfer). Callers: clsDepoFisleri.cs, clsBasitFisler.cs, clsEkleme.cs, clsIslemler.cs,
-- clsTeslimatIslemleri.cs, frmTeslimatIslemleri.cs, clsTransferGirisi.cs, clsYazdir.cs, frmListe.cs,
-- frmAnaSayfa.cs, frmDepoGiris.cs, frmDepoCikis.cs, FrmOkutulanUrun.cs, KABUL/frmAnaForm.cs,
-- SEVKIYAT/frmAnaForm.cs; sp_Fis_Baslik_001; views LotListesi001, LANRERO_VW_001_STOK
-- (must not get MIKTAR, G_C, CARPAN_1, CARPAN_2, ADRESID or DEPO_PERSONELI: used unqualified in joins)
CREATE TABLE LANRERO_001_FBASLIK (
    ID                        INT IDENTITY(1,1) PRIMARY KEY,
    FIS_NO                    NVARCHAR(50)  NULL,
    BELGE_NO                  NVARCHAR(50)  NULL,
    ACIKLAMASI                NVARCHAR(500) NULL,
    TARIH                     DATETIME      NULL,
    SAAT                      INT           NULL,
    CARI_ID                   INT           NULL,
    SEVKIYAT_ID               INT           NULL,
    AMBAR_ID1                 INT           NULL,
    AMBAR_ID2                 INT           NULL,
    TUR                       INT           NULL,
    MUSTERI_SIPARIS_NO        NVARCHAR(50)  NULL,
    TESLIM_TARIHI             DATETIME      NULL,
    EKLEYEN_ID                INT           NULL,
    EKLEYEN_TARIHI            DATETIME      NULL,
    EKLEYEN_SAATI             INT           NULL,
    TOPLAM                    FLOAT         NULL,   -- net of VAT: sum of (line TUTAR - line KDV_TUTAR)
    EKSTRALAR_TOPLAMI         FLOAT         NULL,
    GENEL_TOPLAM              FLOAT         NULL,   -- TOPLAM + EKSTRALAR_TOPLAMI
    KDV_TUTAR                 FLOAT         NULL,
    NET_                      FLOAT         NULL,   -- GENEL_TOPLAM + KDV_TUTAR
    REZERV_TARIHI             DATETIME      NULL,
    KATEGORI_ID               INT           NULL,
    FATURA_ID                 INT           NULL,
    KUR_ID                    INT           NULL,
    KUR_BILGISI               INT           NULL,
    YUKLEME_DAGITIM           BIT           NULL,
    TERMINAL                  BIT           NULL,
    TERMINAL_GONDERILDI       BIT           NULL,
    TERMINAL_ALINDI           BIT           NOT NULL DEFAULT 0,   -- filtered = 0, not set by every INSERT
    TALEP_MI                  BIT           NOT NULL DEFAULT 0,   -- filtered = 1
    KAYDEDILDI                BIT           NOT NULL DEFAULT 0,   -- set to 1 once the lines are written
    GONDEREN_PERSONEL_ID      INT           NULL,
    GONDERI_ZAMANI            DATETIME      NULL,
    TESLIM_ALACAK_PERSONEL_ID INT           NULL,
    ALINMA_ZAMANI             DATETIME      NULL,
    IPTAL_EDEN                INT           NULL,   -- filtered IS NULL
    SILEN_KULLANICI           INT           NULL,   -- filtered IS NULL
    ITH_IHR                   BIT           NULL,
    N_EXPORTREFNO             NVARCHAR(50)  NULL,
    N_KOD1                    NVARCHAR(50)  NULL,
    N_PLA_KODU                NVARCHAR(50)  NULL,
    N_PROJE_KODU              NVARCHAR(50)  NULL,
    EK01 NVARCHAR(100) NULL, EK02 NVARCHAR(100) NULL, EK03 NVARCHAR(100) NULL, EK04 NVARCHAR(100) NULL,
    EK05 NVARCHAR(100) NULL, EK06 NVARCHAR(100) NULL, EK07 NVARCHAR(100) NULL, EK08 NVARCHAR(100) NULL,
    EK09 NVARCHAR(100) NULL, EK10 NVARCHAR(100) NULL, EK11 NVARCHAR(100) NULL, EK12 NVARCHAR(100) NULL,
    EK13 NVARCHAR(100) NULL, EK14 NVARCHAR(100) NULL, EK15 NVARCHAR(100) NULL, EK16 NVARCHAR(100) NULL,
    EK17 NVARCHAR(100) NULL, EK18 NVARCHAR(100) NULL, EK19 NVARCHAR(100) NULL, EK20 NVARCHAR(100) NULL,
    RAF_ACIK                  BIT           NULL,   -- RAF_ACIK .. SAP_FicheType2: written only by clsTeslimatIslemleri.cs
    RAF_ID                    INT           NULL,
    RAF_DESC                  NVARCHAR(100) NULL,
    SATIR_RAF                 BIT           NULL,
    SAYIM_ID                  INT           NULL,
    TESLIMAT_ID               INT           NULL,
    VIRMAN_ID                 INT           NULL,
    IS_FATURA                 BIT           NULL,
    FATURA_IS_GUID            NVARCHAR(50)  NULL,   -- NEWID()
    FATURA_NO                 NVARCHAR(50)  NULL,
    ISLEM_DURUMU              INT           NULL,
    SAP_MaliYil               INT           NULL,
    SAP_FicheType1            NVARCHAR(20)  NULL,
    SAP_FicheType2            NVARCHAR(20)  NULL
);
GO

-- Slip lines; TURU is the movement type of the line (the TUR of the header, except transfers:
-- 51 / 22 out of the sender, 52 / 23 into the receiver). Callers: clsDepoFisleri.cs, clsBasitFisler.cs,
-- clsEkleme.cs, clsIslemler.cs, clsKontrolluIslemler.cs, clsTeslimatIslemleri.cs, clsTransferGirisi.cs,
-- clsYazdir.cs, frmListe.cs, frmAnaSayfa.cs, frmTransferKabul.cs, frmDepoGiris.cs, frmDepoCikis.cs,
-- FrmOkutulanUrun.cs, KABUL/frmAnaForm.cs, SEVKIYAT/frmAnaForm.cs;
-- sp_Fis_Baslik_001; views LotListesi001, LANRERO_VW_001_STOK
-- (must not get G_C, CARPAN_1, CARPAN_2, ADRESID or DEPO_PERSONELI: used unqualified in joins)
CREATE TABLE LANRERO_001_FSATIR (
    ID                      INT IDENTITY(1,1) PRIMARY KEY,
    BASLIK_ID               INT           NOT NULL,   -- LANRERO_001_FBASLIK.ID
    TURU                    INT           NULL,
    SATIR_NO                INT           NULL,
    AMBAR_ID                INT           NULL,
    ITEM_ID                 INT           NULL,
    BIRIM_ID                INT           NULL,
    MIKTAR                  FLOAT         NULL,       -- in the unit BIRIM_ID of the line
    YUKLENEN_MIKTAR         FLOAT         NULL,
    BIRIM_FIYAT             FLOAT         NULL,
    INDIRIM_TURU            BIT           NULL,
    INDIRIM                 FLOAT         NULL,
    KDV_ORAN                FLOAT         NULL,
    KDV_TUTAR               FLOAT         NULL,
    TUTAR                   FLOAT         NULL,       -- VAT included (clsSiparisSatir.Tutar)
    MUSTERI_STOK_KODU       NVARCHAR(50)  NULL,
    TESLIM_TARIHI           DATETIME      NULL,
    REZERV_TARIHI           DATETIME      NULL,
    SERI_LOT                BIT           NULL,
    CANCELLED               BIT           NULL,
    LOT_NO                  NVARCHAR(50)  NULL,
    ADET_GRAMI              FLOAT         NULL,
    SATIR_REFERANSI         NVARCHAR(50)  NULL,
    CARPAN1                 FLOAT         NULL,
    CARPAN2                 FLOAT         NULL,
    ADRES_ID                INT           NULL,
    SIPARIS_SATIR_ID        INT           NULL,       -- filtered IS NOT NULL
    SIPARIS_BASLIK_ID       INT           NULL,
    KONSINYE_SATIR_ID       INT           NULL,
    KONSINYE_BASLIK_ID      INT           NULL,
    STHAR_DOVFIAT           FLOAT         NULL,
    STHAR_DOVTIP            FLOAT         NULL,
    REZERV_SIPARIS_SATIR_ID INT           NULL,
    AMBAR_TALEP_S           INT           NULL,       -- filtered > 0
    AMBAR_TALEP_B           INT           NULL,
    FIS_KILIT               BIT           NULL,
    STOK_ETKILENSIN         BIT           NULL,
    SIPARIS_NO              NVARCHAR(50)  NULL,
    LOT_BELIRLENDI          BIT           NULL,
    LINK_KAYIT_GUI          NVARCHAR(50)  NULL,       -- receives an empty string
    GUI_ID                  NVARCHAR(50)  NULL,       -- Guid.ToString(), looked up with =
    SATIR_TIP               INT           NULL,
    SAP_RowID               INT           NULL,
    SAP_DocumentNo          NVARCHAR(50)  NULL,
    SAP_FicheNoItem         INT           NULL
);
GO

-- Lot / serial movements of a slip line; G_C 0 = in, 1 = out.
-- Callers: clsDepoFisleri.cs, clsBasitFisler.cs, clsEkleme.cs, clsTeslimatIslemleri.cs, clsTransferGirisi.cs,
-- frmAnaSayfa.cs, frmTransferKabul.cs, frmDepoGiris.cs, frmDepoCikis.cs, frmAdreslerarasiTransfer.cs,
-- frmAdressizSayim.cs, _DepoSayim/AdresliSayim/frmAdresSayimi.cs, KABUL/frmAnaForm.cs,
-- SEVKIYAT/frmAnaForm.cs, SEVKIYAT/frmAdresBilgisi.cs; view LotListesi001
CREATE TABLE LANRERO_001_SERILOT (
    ID          INT IDENTITY(1,1) PRIMARY KEY,
    TURU        INT           NULL,
    SATIR_ID    INT           NULL,     -- LANRERO_001_FSATIR.ID
    ITEM_ID     INT           NULL,
    BIRIM_ID    INT           NULL,
    MIKTAR      FLOAT         NULL,     -- in the unit BIRIM_ID
    LOT_NO      NVARCHAR(50)  NULL,
    ACIKLAMA    NVARCHAR(250) NULL,     -- sometimes receives an int (line counter)
    SKT         DATETIME      NULL,
    AMBAR_ID    INT           NULL,
    PERSONEL_ID INT           NULL,
    FIS_KILIT   BIT           NULL,
    G_C         BIT           NULL,
    CARI_ID     INT           NULL,
    SATICI_KOD  NVARCHAR(50)  NULL,
    DEPO_STOK   BIT           NULL,
    BARKOD_NO   NVARCHAR(50)  NULL
);
GO

-- Shelf (address) movements; G_C 0 = in, 1 = out. Written by clsTeslimatIslemleri.cs (and by the
-- out-of-tree clsSevkiyatYonetimiVol2, whose row model EVSAZO/YeniAdresleme/clsSevkiyatvol2.cs has the ID).
-- Callers: clsTeslimatIslemleri.cs, frmAdresSeriLotu.cs, frmAdreslerarasiTransfer.cs, frmUrununAdresSatirlari.cs,
-- FrmOkutulanUrun.cs, _UrunBilgisi/frmUrunBilgisi.cs
-- (must not get BARKOD: used unqualified next to ADRESLER)
CREATE TABLE LANRERO_001_ADRES_SATIRLARI (
    ID            INT IDENTITY(1,1) PRIMARY KEY,
    ADRESID       INT           NULL,   -- LANRERO_BOLUMLER.ID
    KISA_ACIKLAMA NVARCHAR(100) NULL,
    UZUN_ACIKLAMA NVARCHAR(250) NULL,
    MIKTAR        FLOAT         NULL,
    ITEM_ID       INT           NULL,
    BIRIM_ID      INT           NULL,
    AMBAR_ID      INT           NULL,
    G_C           BIT           NULL,
    TIP           INT           NULL,
    CARPAN_1      FLOAT         NULL,
    CARPAN_2      FLOAT         NULL,
    PERSONEL      INT           NULL,
    TARIH         DATETIME      NULL,
    FSATIR_ID     INT           NULL,
    SIPARIS_SID   INT           NULL,
    LOT_ID        INT           NULL,
    LOT_NO        NVARCHAR(50)  NULL,
    TALEP_ID      INT           NULL,
    SAYIM_ID      INT           NULL,
    SKT           DATETIME      NULL,
    DURUM         BIT           NOT NULL DEFAULT 0   -- filtered = 0, never set by the INSERT
);
GO

-- Lot reservations per warehouse (lots that are not warehouse stock: SERILOT TURU 2 with DEPO_STOK = 0 or none);
-- MIKTAR in the item's main unit. Written by clsAmbarTransferCikis: YeniAmbarRezervKaydiAc opens one in the
-- receiving warehouse (frmTransferKabul.cs), RezervKaydindanMiktarlariDus lowers it when the lot leaves
-- (frmCikisIslemleri.cs, SEVKIYAT/frmAnaForm.cs, frmTeslimatIslemleri.cs)
CREATE TABLE LANRERO_001_AMBAR_REZERV (
    ID          INT IDENTITY(1,1) PRIMARY KEY,
    AMBAR_ID    INT           NULL,
    ITEM_ID     INT           NULL,
    BIRIM_ID    INT           NULL,
    LOT_NO      NVARCHAR(50)  NULL,
    MIKTAR      FLOAT         NULL,
    CARI_ID     INT           NULL,
    SATICI_KOD  NVARCHAR(50)  NULL,
    PERSONEL_ID INT           NULL,
    TARIH       DATETIME      NULL
);
GO

-- Extra charges of a slip. Callers: clsEkleme.cs
CREATE TABLE LANRERO_001_EKSTRALAR (
    FIS_ID    INT   NOT NULL,   -- LANRERO_001_FBASLIK.ID
    EKSTRA_ID INT   NOT NULL,
    TUTAR     FLOAT NULL,
    DURUM     BIT   NULL
);
GO


/* ---------------------------------------------------------------------
   Firm 001: stock counts
   --------------------------------------------------------------------- */

-- Count headers. Callers: clsDepoSayimlari.cs
CREATE TABLE LANRERO_001_DEPOSAYIMB (
    ID                         INT           NOT NULL PRIMARY KEY,
    ACIKLAMA                   NVARCHAR(100) NULL,
    TARIH                      DATETIME      NULL,   -- compared with GETDATE()
    SAAT                       INT           NULL,   -- read as CONVERT(NVARCHAR(20), SAAT)
    KULLANICI_ID               INT           NULL,
    DEPO_ID                    INT           NULL,
    DURUM                      BIT           NOT NULL DEFAULT 1,   -- 1 = open
    SAATI_GELMEDEN_SAYILAMASIN BIT           NOT NULL DEFAULT 0
);
GO

-- Counters of a count. Callers: clsDepoSayimlari.cs
CREATE TABLE LANRERO_001_SAYIM_PERSONELLERI (
    SAYIM_ID     INT NOT NULL,
    KULLANICI_ID INT NOT NULL
);
GO

-- Count lines. Callers: clsDepoSayimlari.cs, AdresliSayim/frmMiktarGirisi.cs, AdressizSayim/frmMiktarGirisi.cs,
-- PratikSayim/AdresliSayim/frmAdresSayimi.cs
CREATE TABLE LANRERO_001_DEPOSAYIMS (
    ID           INT IDENTITY(1,1) PRIMARY KEY,
    BASLIK_ID    INT          NOT NULL,   -- LANRERO_001_DEPOSAYIMB.ID
    BIRIM_ID     INT          NULL,
    SAYILAN_M    FLOAT        NULL,
    KULLANICI_ID INT          NULL,
    ADRES_ID     INT          NULL,
    GUI          NVARCHAR(50) NULL,       -- NEWID()
    SIL          BIT          NOT NULL DEFAULT 0   -- clsDepoSayimlari.cs sets 1 on the old rows while it rewrites them
);
GO

-- Lots of a count line. Callers: clsDepoSayimlari.cs, AdresliSayim/frmMiktarGirisi.cs,
-- AdressizSayim/frmMiktarGirisi.cs, PratikSayim/AdresliSayim/frmAdresSayimi.cs
CREATE TABLE LANRERO_001_SERILOT_SAYIMI (
    ID             INT IDENTITY(1,1) PRIMARY KEY,
    SAYIM_SATIR_ID INT          NOT NULL,   -- LANRERO_001_DEPOSAYIMS.ID
    MIKTAR         FLOAT        NULL,
    LOT_NO         NVARCHAR(50) NULL,
    SKT            DATETIME     NULL,
    GUI            NVARCHAR(50) NULL        -- NEWID() in some inserts
);
GO

-- Count log. Callers: clsDepoSayimlari.cs
CREATE TABLE LANRERO_001_SAYIM_TAKIBI (
    SAYIM_ID    INT            NULL,
    PERSONEL_ID INT            NULL,
    GUI_        NVARCHAR(50)   NULL,   -- the Guid of the save (frmAdressizSayim.cs), or an empty string
    ZAMAN       DATETIME       NULL,
    MESAJ       NVARCHAR(1000) NULL
);
GO

-- Shelves opened per counter. Callers: frmAdresliSayim.cs
CREATE TABLE LANRERO_001_SAYIM_RAFLARI (
    ID          INT IDENTITY(1,1) PRIMARY KEY,
    PERSONEL_ID INT NOT NULL,
    SAYIM_ID    INT NOT NULL,
    BOLUM_ID    INT NOT NULL,
    ACIK_MI     BIT NOT NULL DEFAULT 0
);
GO


/* ---------------------------------------------------------------------
   Firm 001: document-number counter (used only by sp_FIS_NO_001)
   --------------------------------------------------------------------- */

-- Last number handed out per document type. Callers: sp_FIS_NO_001
CREATE TABLE LANRERO_001_FIS_NO_SAYACI (
    FIS_TIPI INT NOT NULL PRIMARY KEY,
    SON_NO   INT NOT NULL DEFAULT 0
);
GO


/* ---------------------------------------------------------------------
   Views
   --------------------------------------------------------------------- */

-- Shelf addresses: one row per LANRERO_BOLUMLER row, walked up to its area (the same LEFT JOIN chain
-- clsDepoSayimlari.cs and the frmAdresBilgisi.cs forms use). KODU = short text area/street/door/floor/section
-- (the form the frmAdresBilgisi.cs screens write into KISA_ACIKLAMA), AÇIKLAMASI = long text joined with
-- a dash with spaces (as clsDepoSayimlari.RafBilgisi builds it), BÖLÜM = the name of the section itself.
-- Callers: clsDepoFisleri.cs, clsBasitFisler.cs, clsTeslimatIslemleri.cs, frmAdresliSayim.cs (dbo.ADRESLER),
-- frmUrununAdresSatirlari.cs, _UrunBilgisi/frmUrunBilgisi.cs, PratikSayim/AdresliSayim/frmAdresSayimi.cs
-- (must not expose MIKTAR, G_C, CARPAN_1, CARPAN_2, LOT_NO or ADRES_ID: used unqualified in joins)
CREATE VIEW ADRESLER AS
SELECT  BL.ID       AS BOLUM_ID,
        AL.AMBAR_ID AS AMBAR_ID,
        BL.BARKOD   AS BARKOD,
        ISNULL(AL.ACIKLAMASI, '') + '/' + ISNULL(CD.ACIKLAMASI, '') + '/' + ISNULL(KP.ACIKLAMASI, '') + '/'
            + ISNULL(KT.ACIKLAMASI, '') + '/' + ISNULL(BL.ACIKLAMASI, '') AS KODU,
        ISNULL(AL.ACIKLAMASI, '') + ' - ' + ISNULL(CD.ACIKLAMASI, '') + ' - ' + ISNULL(KP.ACIKLAMASI, '') + ' - '
            + ISNULL(KT.ACIKLAMASI, '') + ' - ' + ISNULL(BL.ACIKLAMASI, '') AS [AÇIKLAMASI],
        BL.ACIKLAMASI AS [BÖLÜM]
FROM    LANRERO_BOLUMLER AS BL
        LEFT OUTER JOIN LANRERO_KATLAR   AS KT ON BL.KAT_ID   = KT.ID
        LEFT OUTER JOIN LANRERO_KAPILAR  AS KP ON KT.KAPI_ID  = KP.ID
        LEFT OUTER JOIN LANRERO_CADDELER AS CD ON KP.CADDE_ID = CD.ID
        LEFT OUTER JOIN LANRERO_ALANLAR  AS AL ON CD.ALAN_ID  = AL.ID;
GO

-- Lot movements: one row per LANRERO_001_SERILOT row whose slip is neither cancelled nor deleted;
-- [ANA MİKTAR] = quantity in the main unit of the item, plus for G_C = 0 (in), minus for G_C = 1 (out).
-- Callers: clsDepoSayimlari.cs, clsTeslimatIslemleri.cs (LOTListesi001), frmAdresSeriLotu.cs,
-- frmTransferKabul.cs (dbo.LotListesi001), KABUL/frmAdresBilgisi.cs, AdresliSayim/frmMiktarGirisi.cs,
-- _UrunBilgisi/frmUrunBilgisi.cs, frmStokMiktarlari.cs
CREATE VIEW LotListesi001 AS
SELECT  SL.LOT_NO     AS LOT_NO,
        SL.SKT        AS SKT,
        SL.AMBAR_ID   AS AMBAR_ID,
        AM.ACIKLAMASI AS AMBAR,
        SL.TURU       AS TUR,
        SL.ITEM_ID    AS ITEM_ID,
        MZ.KODU       AS KODU,
        MZ.ACIKLAMASI AS ACIKLAMASI,
        KT.ACIKLAMA   AS [KATEGORİ],
        SL.BIRIM_ID   AS [SATIR BİRİM ID],
        MB.KODU       AS BIRIM,
        ANA.KODU      AS [ANA BİRİM],
        SL.MIKTAR * ISNULL(MB.CARPAN2, 1)
            / (CASE WHEN MB.CARPAN1 IS NULL OR MB.CARPAN1 = 0 THEN 1 ELSE MB.CARPAN1 END)
            * (CASE WHEN SL.G_C = 1 THEN -1 ELSE 1 END) AS [ANA MİKTAR]
FROM    LANRERO_001_SERILOT AS SL
        LEFT OUTER JOIN LANRERO_001_FSATIR         AS FS  ON SL.SATIR_ID    = FS.ID
        LEFT OUTER JOIN LANRERO_001_FBASLIK        AS FB  ON FS.BASLIK_ID   = FB.ID
        LEFT OUTER JOIN LANRERO_001_MALZEME        AS MZ  ON SL.ITEM_ID     = MZ.ID
        LEFT OUTER JOIN LANRERO_001_KATEGORI       AS KT  ON MZ.KATEGORI_ID = KT.ID
        LEFT OUTER JOIN LANRERO_001_MALZEME_BIRIMI AS MB  ON SL.BIRIM_ID    = MB.ID
        LEFT OUTER JOIN LANRERO_001_MALZEME_BIRIMI AS ANA ON MZ.ANABIRIM_ID = ANA.ID
        LEFT OUTER JOIN LANRERO_AMBARLAR           AS AM  ON SL.AMBAR_ID    = AM.ID
WHERE   FB.IPTAL_EDEN IS NULL
  AND   FB.SILEN_KULLANICI IS NULL;
GO

-- Stock movements: one row per LANRERO_001_FSATIR line whose slip is neither cancelled nor deleted;
-- [BIRIM ADET] = quantity in the main unit of the item, plus for the incoming line types, minus for all others.
-- Incoming = the types the slip writers give G_C = 0 (clsDepoFisleri.cs, clsBasitFisler.cs, clsEkleme.cs:
-- 1, 2, 3, 9, 19, 20, 23, 24, 26, 29, 30) and 52, the transfer-in lines of frmTransferKabul.cs / frmAnaSayfa.cs.
-- Outgoing in the code: 5, 6, 31 (frmDepoCikis.cs), 7, 8 (deliveries), 51, 22 (transfer-out), 5152.
-- Callers: FrmOkutulanUrun.cs, clsStok.cs (dbo.), _UrunBilgisi/frmUrunBilgisi.cs (dbo.), frmStokMiktarlari.cs
CREATE VIEW LANRERO_VW_001_STOK AS
SELECT  FS.ITEM_ID  AS ITEM_ID,
        FS.AMBAR_ID AS AMBAR_ID,
        FS.TURU     AS TURU,
        FS.MIKTAR * ISNULL(MB.CARPAN2, 1)
            / (CASE WHEN MB.CARPAN1 IS NULL OR MB.CARPAN1 = 0 THEN 1 ELSE MB.CARPAN1 END)
            * (CASE WHEN FS.TURU IN (1, 2, 3, 9, 19, 20, 23, 24, 26, 29, 30, 52) THEN 1 ELSE -1 END) AS [BIRIM ADET]
FROM    LANRERO_001_FSATIR AS FS
        LEFT OUTER JOIN LANRERO_001_FBASLIK        AS FB ON FS.BASLIK_ID = FB.ID
        LEFT OUTER JOIN LANRERO_001_MALZEME_BIRIMI AS MB ON FS.BIRIM_ID  = MB.ID
WHERE   FB.IPTAL_EDEN IS NULL
  AND   FB.SILEN_KULLANICI IS NULL;
GO


/* ---------------------------------------------------------------------
   Stored procedures
   --------------------------------------------------------------------- */

-- Next document number of type @FIS_TIPI, as one row with one column (the callers read it with
-- ExecuteScalar and ToString). @FIS_NO is always passed empty and is not used. Each call hands out a
-- new number: <type> * 1000000 + running number, e.g. 7000001; the first call for a type continues after
-- the number of slips of that type already in LANRERO_001_FBASLIK.
-- Callers: clsEkleme.cs (types without a LANRERO_NUMARA_SABLONU template), clsDepoFisleri.cs, clsBasitFisler.cs,
-- clsTeslimatIslemleri.cs, frmAnaSayfa.cs, KABUL/frmAnaForm.cs, SEVKIYAT/frmAnaForm.cs
CREATE PROCEDURE sp_FIS_NO_001 @FIS_TIPI INT, @FIS_NO NVARCHAR(50)
AS
BEGIN
    INSERT INTO LANRERO_001_FIS_NO_SAYACI (FIS_TIPI, SON_NO)
    SELECT @FIS_TIPI, (SELECT COUNT(*) FROM LANRERO_001_FBASLIK WHERE TUR = @FIS_TIPI)
    WHERE NOT EXISTS (SELECT * FROM LANRERO_001_FIS_NO_SAYACI WHERE FIS_TIPI = @FIS_TIPI);
    UPDATE LANRERO_001_FIS_NO_SAYACI SET SON_NO = SON_NO + 1 WHERE FIS_TIPI = @FIS_TIPI;
    SELECT CAST(CAST(@FIS_TIPI AS BIGINT) * 1000000 + SON_NO AS NVARCHAR(50)) AS FIS_NO
    FROM LANRERO_001_FIS_NO_SAYACI WHERE FIS_TIPI = @FIS_TIPI;
END
GO

-- Brings the totals of slip header @baslikID in line with its lines (after the lines of a goods receipt are
-- written): TOPLAM = sum of line amounts without VAT, KDV_TUTAR = sum of line VAT, GENEL_TOPLAM =
-- TOPLAM + EKSTRALAR_TOPLAMI, NET_ = GENEL_TOPLAM + KDV_TUTAR (the relations of clsFisB.cs).
-- Callers: KABUL/frmAnaForm.cs
CREATE PROCEDURE sp_Fis_Baslik_001 @baslikID INT
AS
BEGIN
    UPDATE LANRERO_001_FBASLIK
    SET TOPLAM       = (SELECT ISNULL(SUM(ISNULL(FS.TUTAR, 0) - ISNULL(FS.KDV_TUTAR, 0)), 0)
                        FROM LANRERO_001_FSATIR AS FS WHERE FS.BASLIK_ID = @baslikID),
        KDV_TUTAR    = (SELECT ISNULL(SUM(ISNULL(FS.KDV_TUTAR, 0)), 0)
                        FROM LANRERO_001_FSATIR AS FS WHERE FS.BASLIK_ID = @baslikID),
        GENEL_TOPLAM = (SELECT ISNULL(SUM(ISNULL(FS.TUTAR, 0) - ISNULL(FS.KDV_TUTAR, 0)), 0)
                        FROM LANRERO_001_FSATIR AS FS WHERE FS.BASLIK_ID = @baslikID)
                       + ISNULL(EKSTRALAR_TOPLAMI, 0),
        NET_         = (SELECT ISNULL(SUM(ISNULL(FS.TUTAR, 0)), 0)
                        FROM LANRERO_001_FSATIR AS FS WHERE FS.BASLIK_ID = @baslikID)
                       + ISNULL(EKSTRALAR_TOPLAMI, 0)
    WHERE ID = @baslikID;
END
GO
