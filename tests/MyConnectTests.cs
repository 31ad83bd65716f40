/*
 * Exercises MyConnect's scalar, reader, non-query and transaction helpers against a Sunucu
 * database that each test opens in its own using block. The tests check that parameters round-trip
 * and that column values come back with the CLR types the assertions expect. They also check that
 * a failing command list rolls back, that a numbering procedure counts upward, and that common
 * T-SQL forms work. Every call goes through MyConnect.Instance with the Sunucu's Baglanti, and
 * parameters are built with P.
 */
using System;
using System.Data;
using System.Linq;
using EVSAZO;
using Xunit;

namespace LANRERO.Tests
{
    // MyConnect through Mono's SqlClient against the SQL Server stand-in.
    public class MyConnectTests
    {
        /// <summary>
        /// Pairs a parameter name with its value; the name keeps its @ so it matches the
        /// placeholder in the command text.
        /// </summary>
        static KomutArgumanlari_ P(string ad, object deger)
        {
            return new KomutArgumanlari_ { ParametreAdi = ad, Parametre = deger };
        }

        [Fact]
        public void Parametreler_ve_kolon_tipleri_SQL_Server_gibi_doner()
        {
            using (Sunucu db = new Sunucu())
            {
                // The batch inserts the row and then selects @ID, so the scalar result is the
                // parameter read back: 7.
                int id = MyConnect.Instance.ExecuteScalar_Int(db.Baglanti,
                    "INSERT INTO LANRERO_001_MALZEME (ID, KODU, ACIKLAMASI, SERI_LOT) VALUES (@ID, @KODU, @ACIKLAMA, @LOT); SELECT @ID",
                    CommandType.Text, 60, P("@ID", 7), P("@KODU", "ÜRÜN-7"), P("@ACIKLAMA", "Şeker"), P("@LOT", true));
                Assert.Equal(7, id);
                // SCOPE_IDENTITY() returns the identity made by this batch's insert; the test
                // expects 1, the first value of the line table's identity.
                int satir = MyConnect.Instance.ExecuteScalar_Int(db.Baglanti,
                    "INSERT INTO LANRERO_001_ADRES_SATIRLARI (ITEM_ID, MIKTAR, TARIH, G_C) VALUES (@ITEM, @MIKTAR, @TARIH, 0); SELECT SCOPE_IDENTITY()",
                    P("@ITEM", 7), P("@MIKTAR", 2.5), P("@TARIH", new DateTime(2026, 12, 1, 9, 30, 0)));
                Assert.Equal(1, satir);

                DataTable tablo = MyConnect.Instance.ExecuteReader(db.Baglanti,
                    "SELECT M.KODU, M.SERI_LOT, A.MIKTAR, A.TARIH, A.ITEM_ID FROM LANRERO_001_MALZEME M WITH(NOLOCK) INNER JOIN LANRERO_001_ADRES_SATIRLARI A ON A.ITEM_ID = M.ID WHERE M.KODU = @KODU",
                    CommandType.Text, P("@KODU", "ürün-7".ToUpper(new System.Globalization.CultureInfo("tr-TR"))));
                Assert.Equal(1, tablo.Rows.Count);
                // Assert.Equal compares boxed objects in these checks, so each one also pins the
                // column's CLR type: 2.5 passes only as a double, 7 only as an int, true only as a
                // bool.
                Assert.Equal("ÜRÜN-7", tablo.Rows[0][0]);
                Assert.Equal(true, tablo.Rows[0][1]);
                Assert.Equal(2.5, tablo.Rows[0][2]);
                Assert.Equal(new DateTime(2026, 12, 1, 9, 30, 0), tablo.Rows[0][3]);
                Assert.Equal(7, tablo.Rows[0][4]);

                // Doubles the single line's MIKTAR from 2.5 to 5; the helper is expected to report
                // success as true.
                Assert.True(MyConnect.Instance.ExecuteNonQuery(db.Baglanti, "UPDATE LANRERO_001_ADRES_SATIRLARI SET MIKTAR = MIKTAR * 2 WHERE ITEM_ID = @ITEM", CommandType.Text, P("@ITEM", 7)));
                // SUM over that one line gives 5, read back as a decimal.
                Assert.Equal(5m, MyConnect.Instance.ExecuteScalar_Decimal(db.Baglanti, "SELECT SUM(MIKTAR) FROM LANRERO_001_ADRES_SATIRLARI", CommandType.Text));
            }
        }

        [Fact]
        public void Transaction_hatali_komutta_geri_alinir_ve_hata_saklanir()
        {
            using (Sunucu db = new Sunucu())
            {
                // The first command is valid and the second names a table that does not exist; the
                // call is expected to return false and leave the exception in _hata.
                bool sonuc = MyConnect.Instance.ExecuteNonQuery_WithTransaction(db.Baglanti, new[] {
                    new TransacsionArgumanlari_ { KomtTipi = CommandType.Text, Komut = "INSERT INTO LANRERO_001_KATEGORI (ID, ACIKLAMA) VALUES (@ID, @A)", KomutArgumanDizisi = new[] { P("@ID", 1), P("@A", "GIDA") } },
                    new TransacsionArgumanlari_ { KomtTipi = CommandType.Text, Komut = "INSERT INTO YOK_BOYLE_TABLO (X) VALUES (1)", KomutArgumanDizisi = new KomutArgumanlari_[0] } });
                Assert.False(sonuc);
                Assert.IsType<System.Data.SqlClient.SqlException>(MyConnect.Instance._hata);
                // A count of zero shows that the first insert was undone together with the failing
                // one.
                Assert.Equal(0L + 0, MyConnect.Instance.ExecuteScalar_Int(db.Baglanti, "SELECT COUNT(*) FROM LANRERO_001_KATEGORI"));

                // The same insert on its own commits, and the count becomes 1.
                Assert.True(MyConnect.Instance.ExecuteNonQuery_WithTransaction(db.Baglanti, new[] {
                    new TransacsionArgumanlari_ { KomtTipi = CommandType.Text, Komut = "INSERT INTO LANRERO_001_KATEGORI (ID, ACIKLAMA) VALUES (@ID, @A)", KomutArgumanDizisi = new[] { P("@ID", 1), P("@A", "GIDA") } } }));
                Assert.Equal(1, MyConnect.Instance.ExecuteScalar_Int(db.Baglanti, "SELECT COUNT(*) FROM LANRERO_001_KATEGORI"));
            }
        }

        [Fact]
        public void Fis_numarasi_saklı_yordamdan_sirayla_gelir()
        {
            using (Sunucu db = new Sunucu())
            {
                // Both calls pass slip type 30 and an empty @FIS_NO; the procedure is expected to
                // hand out consecutive numbers, so a first result of n gives n + 1.
                object ilk = MyConnect.Instance.ExecuteScalar(db.Baglanti, "sp_FIS_NO_001", CommandType.StoredProcedure, P("@FIS_TIPI", 30), P("@FIS_NO", ""));
                object ikinci = MyConnect.Instance.ExecuteScalar(db.Baglanti, "sp_FIS_NO_001", CommandType.StoredProcedure, P("@FIS_TIPI", 30), P("@FIS_NO", ""));
                Assert.NotEqual(ilk.ToString(), ikinci.ToString());
                Assert.Equal(long.Parse(ilk.ToString()) + 1, long.Parse(ikinci.ToString()));
            }
        }

        [Fact]
        public void TSQL_yazimlari_dogru_sonuc_verir()
        {
            using (Sunucu db = new Sunucu())
            {
                Assert.Equal("AB-12", MyConnect.Instance.ExecuteScalar(db.Baglanti, "SELECT 'AB' + '-' + CONVERT(NVARCHAR(10), 12)"));
                // Converting to DECIMAL(18,2) rounds 12.345 to 12.35, and the value comes back as
                // a decimal.
                Assert.Equal(12.35m, MyConnect.Instance.ExecuteScalar(db.Baglanti, "SELECT CONVERT(DECIMAL(18,2), 12.345)"));
                db.Calistir("INSERT INTO LANRERO_001_KATEGORI (ID, ACIKLAMA) VALUES (1, 'A'); INSERT INTO LANRERO_001_KATEGORI (ID, ACIKLAMA) VALUES (2, 'B'); INSERT INTO LANRERO_001_KATEGORI (ID, ACIKLAMA) VALUES (3, 'C')");
                // TOP 2 over three rows, with a dbo-qualified table name, leaves two rows.
                Assert.Equal(2, MyConnect.Instance.ExecuteReader(db.Baglanti, "SELECT TOP 2 ID FROM dbo.LANRERO_001_KATEGORI ORDER BY ID DESC").Rows.Count);
                db.Calistir("INSERT INTO LANRERO_001_MALZEME (ID, KODU, KATEGORI_ID) VALUES (10, 'X', 2)");
                // The join delete removes only categories that an item references: item 10 points
                // to category 2, so 1 and 3 remain.
                MyConnect.Instance.ExecuteNonQuery(db.Baglanti, "DELETE K FROM LANRERO_001_KATEGORI K INNER JOIN LANRERO_001_MALZEME M ON M.KATEGORI_ID = K.ID");
                Assert.Equal("1,3", string.Join(",", MyConnect.Instance.ExecuteReader(db.Baglanti, "SELECT ID FROM LANRERO_001_KATEGORI ORDER BY ID").Rows.Cast<DataRow>().Select(r => r[0].ToString())));
                Assert.Equal(DateTime.Now.Date, MyConnect.Instance.ExecuteScalar(db.Baglanti, "select getdate()")._ToDateTimeR()._ToDateTimeOnly());
            }
        }
    }
}
