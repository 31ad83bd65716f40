/*
 * Reads stock figures for the signed-in user's company and warehouse, and builds a grid layout for
 * stock tables. A single shared instance is created lazily under a lock and handed out through
 * Ornekle. Both queries put the company code into the view or table name and the warehouse and
 * item ids into the filter. Each converts its scalar result with _ToDoubleR.
 */
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace EVSAZO.OrtakClasslar
{
    class clsStok
    {
        private static readonly object __kilit = new object();
        private static clsStok __ornek;
        public static clsStok Ornekle
        {
            get
            {
                // Holding the lock across both the null check and the creation stops two threads
                // from each creating an instance on first access.
                lock (__kilit)
                {
                    if (__ornek == null)
                        __ornek = new clsStok();
                    return __ornek;
                }
            }
        }

        public double urunMiktari(int ItemID)
        {
            // Sums the unit quantities over every row for this item in this warehouse, leaving out
            // rows whose TURU is 12.
            return MyConnect.Instance.ExecuteScalar(clsTools.YouConnect, string.Format(
                    "SELECT SUM([BIRIM ADET]) FROM dbo.LANRERO_VW_{0}_STOK WHERE TURU <> 12 AND AMBAR_ID = {1} AND ITEM_ID = {2}",
                    clsTools.User.firmaBilgileri.FirmaKodu,
                    clsTools.User.ambarBilgileri.DEPO_ID,
                    ItemID)).
                _ToDoubleR();
        }

        public double urunKritikMiktari(int ItemID)
        {
            // Reads MIKTAR directly from the company's critical-stock table for this warehouse and
            // item, instead of summing it.
            return MyConnect.Instance.ExecuteScalar(clsTools.YouConnect, string.Format(
                    @"select MIKTAR from LANRERO_{0}_KRITIK_STOK WHERE AMBAR_ID = {1} AND ITEM_ID = {2}",
                    clsTools.User.firmaBilgileri.FirmaKodu,
                    clsTools.User.ambarBilgileri.DEPO_ID,
                    ItemID)).
                _ToDoubleR();
        }

        public DataGridTableStyle TabloTasarim(DataTable _dt, bool kritik) 
        {
            DataGridTableStyle cs = new DataGridTableStyle
            {
                MappingName = _dt.TableName
            };
            int i = 0;
            foreach (DataColumn element in _dt.Columns)
            {
                DataGridTextBoxColumn dc = new DataGridTextBoxColumn();
                // Styles are chosen by column position, not by name. With kritik false, column 4
                // is still mapped and added but keeps the default header and width. Any column
                // past index 5 also gets the defaults.
                switch (i)
                {
                    case 0:
                        {
                            dc.HeaderText = "KODU";
                            dc.Width = 50;
                            break;
                        }
                    case 1:
                        {
                            dc.Width = 70;
                            dc.HeaderText = "AÇIKLAMASI";
                            break;
                        }
                    case 2:
                        {
                            dc.Width = 40;
                            dc.HeaderText = "DM";
                            break;
                        }
                    case 3:
                        {
                            dc.HeaderText = "IM";
                            dc.Width = 40;
                            break;
                        }
                    case 4:
                        {
                            if (kritik)
                            {
                                dc.HeaderText = "KM";
                                dc.Width = 40;
                            }
                            break;
                        }
                    case 5:
                        {
                            dc.HeaderText = "GM";
                            dc.Width = 40;
                            break;
                        }
                }
                dc.MappingName = element.ColumnName;
                cs.GridColumnStyles.Add(dc);
                i += 1;
            }
            return cs;
        }
    }
}
