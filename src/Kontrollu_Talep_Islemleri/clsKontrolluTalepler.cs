namespace EVSAZO.Kontrollu_Talep_Islemleri
{
    /// <summary>
    /// Holds the two enums that describe a controlled request. Depo_Cikis shares its value with
    /// AmbarlararasiTransfer, so any test against one also matches the other.
    /// </summary>
    public class clsKontrolluTalepler
    {
        /// <summary>Talebin yönü (TALEP_B.TRANSFER_YONU); Depo_Cikis, ambarlar arası transferin çıkışı için kullanılan addır.</summary>
        public enum IslemYonu { AmbarlararasiTransfer, AmbarlararasiIade, Depo_Cikis = AmbarlararasiTransfer }

        /// <summary>Talebin gönderen (Cikis) ya da alan (Giris) ambardaki işlemi.</summary>
        public enum IslemTipi { Cikis, Giris }
    }
}
