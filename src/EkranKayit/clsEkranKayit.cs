/*
 * Saves and reloads per-screen column layouts as small text files, one file per Tablolar member,
 * in the TabloSabit folder under clsTools.Path. Callers reach it through the shared Instance.
 * TabloSabitKayit writes a list of TabloKolonlari, and TabloSabitKayitGetir reads the same format
 * back. Only the read method creates the folder, so a write needs the folder to exist already.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace EVSAZO.EkranKayit
{
    public class clsEkranKayit
    {
        /// <summary>
        /// Each member selects its own layout file, whose name is the member passed through
        /// clsExtension._ToIntegerR followed by .txt.
        /// </summary>
        public enum Tablolar
        {
            _DepoTransferi_Giris_frmTransferKabul = 1,
            _KontrolluIslemler_SEVKIYAT_frmAnaForm = 2,
            _Pratik_Sevkiyat_frmAnaForm = 3
        }
        string TabloKayitPath = Path.Combine(clsTools.Path, "TabloSabit");

        #region Instanse
        /// <summary>
        /// The lock guards the null check and the creation together, so Instance always hands back
        /// the same object even when threads race on first use.
        /// </summary>
        static readonly object __kilit = new object();
        static clsEkranKayit __ornek;
        public static clsEkranKayit Instance
        {
            get
            {
                lock (__kilit)
                {
                    if (__ornek == null)
                    {
                        __ornek = new clsEkranKayit();
                    }
                    return __ornek;
                }
            }
        }
        #endregion

        #region Tablo Sabit Ayari

        public void TabloSabitKayit(Tablolar TabloID, List<TabloKolonlari> kolonlar)
        {
            using (StreamWriter sw = new StreamWriter(Path.Combine(TabloKayitPath, clsExtension._ToIntegerR(TabloID).ToString() + ".txt")))
            {
                foreach (TabloKolonlari kolon in kolonlar)
                {
                    sw.WriteLine(string.Format("{0}|{1}", kolon.Index, kolon.Genislik));
                }
                sw.Close();
            }
        }
        /// <summary>
        /// Returns an empty list when no file matches, which includes the call that has just
        /// created the folder. A line without a '|' makes data[1] throw.
        /// </summary>
        public List<TabloKolonlari> TabloSabitKayitGetir(Tablolar TabloID)
        {
            List<TabloKolonlari> V_Rtrn = new List<TabloKolonlari>();
            if (!Directory.Exists(TabloKayitPath))
            {
                Directory.CreateDirectory(TabloKayitPath);
            }
            foreach (string file in Directory.GetFiles(TabloKayitPath))
            {
                FileInfo fi = new FileInfo(file);
                if (fi.Name == clsExtension._ToIntegerR(TabloID).ToString() + ".txt")
                {
                    using (StreamReader sr = new StreamReader(fi.FullName))
                    {
                        String line;
                        // The null check covers an empty file, where the very first ReadLine
                        // already returns null.
                        do
                        {
                            line = sr.ReadLine();
                            if (line == null)
                            {
                                break;
                            }

                            string[] data = line.Split(new char[] { '|' });
                            TabloKolonlari tbl = new TabloKolonlari();
                            tbl.Index = clsExtension._ToIntegerR(data[0]);
                            tbl.Genislik = clsExtension._ToIntegerR(data[1]);
                            V_Rtrn.Add(tbl);
                        } while (!sr.EndOfStream);
                    }
                    // Stops scanning the folder once the matching file has been read.
                    break;
                }
            }
            return V_Rtrn;
        }

        public class TabloKolonlari
        {
            public int Index { get; set; }
            public int Genislik { get; set; }
        }
        #endregion

    }
}
