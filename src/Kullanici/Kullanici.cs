/*
 * Loads the signed-in user's profile from the database into the shared clsTools.User object.
 * sistemLogin looks up the user row by name and password, then fills in the company through
 * FirmaGetir, the default warehouse through AmbarGetir and the company's warehouse list through
 * Ambarlar, and finally copies the global parameters onto the same object. clsKullanicilar is
 * reached through the single instance that Ornekle creates on first use. clsUser, clsFirma and
 * clsAmbar only hold values, and a login succeeds when the loaded ID is positive.
 */
using HSM.Embedded.Decoding;
using Intermec.DataCollection;
using Microsoft.WindowsCE.Forms;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Security;
using System.Data;
using Symbol.Barcode;

namespace EVSAZO.Kullanici
{
    public class clsUser
    {
        public int ID { get; set; }    
        public string Unvan { get; set; }
        public string KullaniciAdi { get; set; }
        public string Sifresi { get; set; }    
        public bool Durumu { get; set; }
        public bool GirisDurumu { get; set; }
        public bool Admin { get; set; }
        public bool NegatifKontrol { get; set; }
        public bool LotTakibindeTarihKontroluOlacak { get; set; }
        public clsFirma firmaBilgileri { get; set; }
        public clsAmbar ambarBilgileri { get; set; }
        public List<clsAmbar> AmbarListesi { get; set; }
        public bool realTime { get; set; }
        public int virgulHane { get; set; }
    }

    public class clsFirma
    {
        public int FirmaID { get; set; }
        public string FirmaKodu { get; set; }
        public string FirmaUnvan { get; set; }
    }

    public class clsAmbar
    {
        public int DEPO_ID { get; set; }
        public int FirmaID { get; set; }
        public string FirmaUnvani { get; set; }
        public string Kodu { get; set; }
        public string Aciklamasi { get; set; }
        /// <summary>
        /// Built on every read from code and description, so Kodu "A1" and Aciklamasi "Main" give
        /// "A1 - Main".
        /// </summary>
        public string Duzgun { get { return String.Format("{0} - {1}", Kodu, Aciklamasi); } }
        public bool AdresliTakip { get; set; }
    }

    public sealed class clsKullanicilar
    {
        #region  Singleton
        static clsKullanicilar __ornek;
        static readonly object __kilit = new object();
        /// <summary>
        /// The lock means threads that read this at the same time before any instance exists still
        /// end up sharing one instance.
        /// </summary>
        public static clsKullanicilar Ornekle
        {
            get
            {
                lock (__kilit)
                {
                    if (__ornek == null)
                    {
                        __ornek = new clsKullanicilar();
                    }
                    return __ornek;
                }
            }
        }
        #endregion

        internal bool sistemLogin(string KullaniciAdi, string Sifresi)
        {
            // An existing user object is reused, so fields from an earlier login remain unless the
            // queries below overwrite them.
            if (clsTools.User == null) clsTools.User = new clsUser();
            // ID is set only inside the row loop, so this reset is what makes an unmatched name
            // and password return false.
            clsTools.User.ID = 0;

            System.Data.DataTable dt = MyConnect.Instance.ExecuteReader(clsTools.YouConnect,
                  @"SELECT ID, UNVAN, DURUMU, FIRMA_ID, DEPO_ID, ADMIN_, REAL_TIME FROM LANRERO_KULLANICILAR WHERE TURU = 1 AND KULLANICI_ADI = @KULLANICI_ADI AND SIFRESI = @SIFRESI",
                  System.Data.CommandType.Text, new KomutArgumanlari_[] {
            new KomutArgumanlari_{ Parametre= KullaniciAdi, ParametreAdi = "@KULLANICI_ADI"},
            new KomutArgumanlari_{ Parametre= Sifresi, ParametreAdi = "@SIFRESI"},});
            // If several rows match, the last one's values stand. If none match, nothing here
            // runs.
            foreach (System.Data.DataRow item in dt.Rows)
            {
                clsTools.User.ID = item[0]._ToIntegerR();
                clsTools.User.Unvan = item[1]._ToString();
                clsTools.User.Durumu = item[2]._ToBooleanR();
                // FirmaGetir and Ambarlar both take the FIRMA_ID column, item[3], while AmbarGetir
                // takes DEPO_ID, item[4].
                clsTools.User.firmaBilgileri = FirmaGetir(item[3]._ToIntegerR());
                clsTools.User.ambarBilgileri = AmbarGetir(item[4]._ToIntegerR());
                clsTools.User.Admin = item[5]._ToBooleanR();
                clsTools.User.KullaniciAdi = KullaniciAdi;
                clsTools.User.Sifresi = Sifresi;
                clsTools.User.AmbarListesi = Ambarlar(item[3]._ToIntegerR());
                clsTools.User.realTime = item[6]._ToBooleanR();
            }
            // These parameters are read whether or not the user matched, and each row overwrites
            // the previous one.
            foreach (System.Data.DataRow item in MyConnect.Instance.ExecuteReader(clsTools.YouConnect,
                    @"SELECT VIRGULDENSONRAHANE, NEGATIF_STOK_KONTROLU, LOT_TAKIBINDE_TARIH_KONTROLU_OLACAK FROM LANRERO_GENEL_PARAMETRELER",
                    System.Data.CommandType.Text).Rows)
            {
                clsTools.User.virgulHane = item[0]._ToIntegerR();
                clsTools.User.NegatifKontrol = (bool)item[1]._ToBooleanR();
                clsTools.User.LotTakibindeTarihKontroluOlacak = (bool)item[2]._ToBooleanR();
            }
            // Login counts as successful only when the matched row's ID is above zero. A stored ID
            // of zero or below counts as a failure.
            return clsTools.User.ID > 0;
        }



        /// <summary>
        /// Returns the raw table with name and password for the type 1 user with this ID. The table
        /// is empty if there is no such user.
        /// </summary>
        internal System.Data.DataTable KullaniciGetir(int ID)
        {
            return MyConnect.Instance.ExecuteReader(clsTools.YouConnect,
                  @"SELECT KULLANICI_ADI, SIFRESI FROM LANRERO_KULLANICILAR WHERE TURU = 1 AND ID = " + ID,
                  System.Data.CommandType.Text);
        }

        /// <summary>
        /// When no row matches, this returns a new clsFirma with default values (FirmaID 0 and null
        /// strings), never null.
        /// </summary>
        clsFirma FirmaGetir(int ID)
        {
            clsFirma firma = new clsFirma();
            foreach (DataRow item in MyConnect.Instance.ExecuteReader(clsTools.YouConnect,
                  @"SELECT KODU, FIRMA_UNVANI FROM LANRERO_FIRMALAR WHERE ID = " + ID,
                  System.Data.CommandType.Text).Rows)
            {
                firma.FirmaID = ID;
                firma.FirmaKodu = item[0]._ToString();
                firma.FirmaUnvan = item[1]._ToString();
            }
            return firma;
        }

        /// <summary>
        /// With no matching row, the result is a default clsAmbar with DEPO_ID 0. FirmaUnvani is
        /// not filled here.
        /// </summary>
        clsAmbar AmbarGetir(int ID)
        {
            clsAmbar ambar = new clsAmbar();
            foreach (DataRow item in MyConnect.Instance.ExecuteReader(clsTools.YouConnect,
                @"SELECT KODU, ACIKLAMASI, FIRMA_ID, ADRESLEMELI_TAKIP FROM LANRERO_AMBARLAR WHERE ID = " + ID,
                System.Data.CommandType.Text).Rows)
            {
                ambar.DEPO_ID = ID;
                ambar.Kodu = item[0]._ToString();
                ambar.Aciklamasi = item[1]._ToString();
                ambar.FirmaID = item[2]._ToIntegerR();
                ambar.AdresliTakip = item[3]._ToBooleanR();
            }
            return ambar;
        }

        /// <summary>
        /// Builds one clsAmbar per warehouse row of the company, taking DEPO_ID from the ID column.
        /// It returns an empty list when the company has no warehouses.
        /// </summary>
        List<clsAmbar> Ambarlar(int FirmaID)
        {
            List<clsAmbar> ambarlar = new List<clsAmbar>();
            foreach (DataRow item in MyConnect.Instance.ExecuteReader(clsTools.YouConnect,
                @"SELECT ID, KODU, ACIKLAMASI, FIRMA_ID, ADRESLEMELI_TAKIP FROM LANRERO_AMBARLAR WHERE FIRMA_ID = " + FirmaID,
                System.Data.CommandType.Text).Rows)
            {
                ambarlar.Add(new clsAmbar()
                {
                    DEPO_ID = item[0]._ToIntegerR(),
                    Kodu = item[1]._ToString(),
                    Aciklamasi = item[2]._ToString(),
                    FirmaID = item[3]._ToIntegerR(),
                    AdresliTakip = item[4]._ToBooleanR()
                });
            }
            return ambarlar;
        }
    }
}
