/*
 * Shows a help page chosen by the integer passed to the constructor, in a single multiline text
 * box that fills the form, with a menu item that closes it. The constructor must run
 * InitializeComponent first, because the text box it writes to is created there. Values 0 to 21
 * each pick one fixed Turkish text whose first line is the screen title. Any other value leaves
 * the box with no text set.
 */
namespace EVSAZO
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    public partial class frmYardim : Form
    {
        /// <summary>
        /// Dispose in the designer part releases this container only when it is not null.
        /// </summary>
        private IContainer components = null;
        private MainMenu mainMenu1;
        private MenuItem menuItem1;
        private MenuItem mnKapat;
        private TextBox txtYardim;

        /// <summary>
        /// nerden selects the help topic; it is used only in the switch below and is not stored.
        /// </summary>
        public frmYardim(int nerden)
        {
            this.InitializeComponent();
            // Lines within each text are joined with "\r\n", which the multiline text box needs in
            // order to break lines.
            switch (nerden)
            {
                case 0:
                    // Value 0 is the main operations menu: a heading, then a one-line explanation
                    // for each menu entry, from data update to end of day.
                    this.txtYardim.Text = "Ana İşlem Menüsüdür." + "\r\n" + "Yapmak istediğiniz işlemi seçin ve yardım menüsünden yardım alabilirsiniz." + "\r\n" + "MENÜLER" + "\r\n" + "Veri Güncelleme" + "\r\n" + "--Terminal içerisindeki verileri günceller. Bu güncelleme ile teminalde bulunan ÜRÜNLER, CARİLER, CARİLERİN SON SATINALMALARI ve ÖZEL FİYATLAR çekilmektedir." + "\r\n" + "Satış İşlemi" + "\r\n" + "Müşteri satışının yapıldığı ana ekrandır." + "\r\n" + "Satış Listesi" + "\r\n" + "Gün içerisinde yapmış olduğunuz satış listelerini vermektedir." + "\r\n" + "Talep Ekle" + "\r\n" + "Araç içinde bulunmayan ürünler için müşterinden sipariş talebidir." + "\r\n" + "İade Al" + "\r\n" + "Müşterinin iade ürünlerinin işlendiği modüldür." + "\r\n" + "Masraf Ekle" + "\r\n" + "Satış personelinin yapmış olduğu masrafları sisteme işleyeceği alandır." + "\r\n" + "Gün Sonu" + "\r\n" + "Yapılan tüm hareketlerin logo sisteme aktarılmasını ifade eder.";
                    break;
                case 1:
                    // Value 1 is the customer selection screen, including how to add a customer to
                    // quick search.
                    this.txtYardim.Text = "Cari Seçim Menüsü" + "\r\n" + "Bu alanda işlem yapmak istediğiniz carinizi seçebilirsiniz." + "\r\n" + "Ayrıca kullanıcıya özgü hızlı cari aramasıda gerçekleştirebilirsiniz. Bunun için yapmanız carinizi arama menüsünden aramalı; çıkan sonuçlardan hangi cariye ulaşmak istiyorsanız o cariyi seçmeli ve Hızlı Aramaya Ekle butonuna tıklamalısınız." + "\r\n" + "Hızlı aramaya eklediğiniz carilere daha sonra bu ekranda bulunan hızlı arama butonuna tıklayarak ulaşabilirsiniz.";
                    break;
                case 2:
                    // Value 2 is the quick search list, covering how to select and delete saved
                    // entries.
                    this.txtYardim.Text = "Hızlı Arama Menüsü" + "\r\n" + "Bu alan araç bazlı eklenen hızlı kayıtların listelendiği alandır." + "\r\n" + "Seçmek istediğiniz kaydın üstüne tıklayarak direk seçim yapabilirsiniz." + "\r\n" + "Silmek istediğiniz kaydın sol tarafında bulunan sil butonuna tıklamanız yeterlidir.";
                    break;
                case 3:
                    // Value 3 is the balance of the customer selected on the main screen.
                    this.txtYardim.Text = "Cari Bakiye Menüsü" + "\r\n" + "Bu alan ana ekranda seçili olan carinizin bakiyesini görmenizi sağlar.";
                    break;
                case 4:
                    // Value 4 is discount entry for the receipt, entered as an amount and
                    // cancelled with the cancel button.
                    this.txtYardim.Text = "İndirim Menüsü" + "\r\n" + "Bu alan eklenecek olan fişe indirim girmenizi sağlar." + "\r\n" + "Bu indirimi parasal olarak girebilirsiniz." + "\r\n" + "Parasal indirim girdiğinizde toplam tutar üzerinden girilen miktar kadar indirim yapmış olursunuz." + "\r\n" + "Girmiş olduğunuz indirimi iptal etmek için iptal butonuna tıklayınız.";
                    break;
                case 5:
                    // Value 5 is expense entry, which is added to the receipt total.
                    this.txtYardim.Text = "Masraf Menüsü" + "\r\n" + "Bu alan eklenecek olan fişe masraf girmenizi sağlar." + "\r\n" + "Masraf girdiğinizde toplam tutar üzerinden girilen miktar kadar masraf eklemiş olursunuz." + "\r\n" + "Girmiş olduğunuz masrafı iptal etmek için iptal butonuna tıklayınız.";
                    break;
                case 6:
                    // Value 6 is the sales list, with an optional customer filter and an All box
                    // that ignores the date.
                    this.txtYardim.Text = "Satış Listesi" + "\r\n" + "Bu alan yapmış olduğunuz satış siparişlerinin listesini görebilmenizi sağlar. Dilerseniz cari filtresi de verebilirsiniz." + "\r\n" + " All kutusunu işaretlerseniz tarih parametresini devre dışı edip sisteme kayıtlı bütün siparişlerinizi görebilirsiniz.";
                    break;
                case 7:
                    // Value 7 is the detail of the order picked from the order list.
                    this.txtYardim.Text = "Sipariş Detayı" + "\r\n" + "Bu alan sipariş listesinden seçtiğiniz siparişin detayını görebilmenizi sağlar.";
                    break;
                case 8:
                    // Value 8 is the list of requests taken from customers.
                    this.txtYardim.Text = "Talep Listesi" + "\r\n" + "Bu alan müşterilerinizden aldığınız taleplerin listesini görebilmenizi sağlar.";
                    break;
                case 9:
                    // Value 9 is adding a customer request.
                    this.txtYardim.Text = "Talep Ekleme" + "\r\n" + "Bu alan müşterilerinizden aldığınız taleplerin sisteme kaydedilmesini sağlar." + "\r\n" + "Müşterinizi seçip alt kısma müşterinizin talebini yazıp kaydetmelisiniz.";
                    break;
                case 10:
                    // Value 10 is the expense list.
                    this.txtYardim.Text = "Masraf Listesi" + "\r\n" + "Bu alan yapmış olduğumuz masrafların listesini görmenizi sağlar.";
                    break;
                case 11:
                    // Value 11 is adding an expense together with its amount.
                    this.txtYardim.Text = "Masraf Ekle" + "\r\n" + "Bu alan yapmış olduğumuz masrafların sisteme eklenmesini sağlar." + "\n" + "Yapmış olduğunuz masrafı belirtin ve tutarını yazıp kaydedin.";
                    break;
                case 12:
                    // Value 12 is the list of returns taken from customers.
                    this.txtYardim.Text = "İade Alım Listesi" + "\r\n" + "Bu alan müşterilerinizden almış olduğunuz ürünlerin listesini görmenizi sağlar.";
                    break;
                case 13:
                    // Value 13 is adding a return.
                    this.txtYardim.Text = "İade Alım Ekleme" + "\r\n" + "Bu alan müşterilerinizden almış olduğunuz ürünlerin listesini görmenizi sağlar.";
                    break;
                case 14:
                    // Value 14 is the product details for a return, including the faulty checkbox.
                    this.txtYardim.Text = "İade Alım Ürün Bilgisi" + "\r\n" + "Bu alan müşterilerinizden almış olduğunuz ürünün bilgisi girilir." + "\r\n" + "Eğer ürün arızalı ise ARIZALI kutusu işaretlenir.";
                    break;
                case 15:
                    // Value 15 is shipments between vehicles, which need the device to be online.
                    this.txtYardim.Text = "Sevkiyatlar" + "\r\n" + "Bu alan araç içinde bulunan stoklarınızın hareketini sağlar." + "\r\n" + "Bu işlemi online olarak yapacağından cihazınızın internete bağlı olduğundan emin olunuz." + "\r\n" + "Stoklarınız ya araçlar arasında hareket ettirebilirsiniz veya müşterilerinize başka araçlar için talep açabilirsiniz.";
                    break;
                case 16:
                    // Value 16 walks through a shipment to another vehicle: pick the plate, scan
                    // barcodes, rescan to reduce the quantity, then confirm.
                    this.txtYardim.Text = "Sevkiyat Yapımı" + "\r\n" + "Bu alan araç içinde bulunan stoklarınızın hangi araca transfer edeceğinizi belirtir." + "\r\n" + "Bunun için trasfer yapacağınız aracın plakasını seçiniz." + "\r\n" + "Sonra transferini yapacağınız ürünlerin barkodunu okutunuz." + "\r\n" + "İstenilen miktarda barkod okutunuz." + "\r\n" + "Fazla okutulması durumunda satırda bulunan kutucuğu seçip tekrar okutunuz. Bu şekilde okuttuğunuzda miktar kısmının eksildiğini göreceksiniz." + "\r\n" + "Miktarlarda belirtildiğinde SEVKİYAT YAP butonuna tıklayın." + "\r\n" + "İşlem bittiğinde sevkiyat yapılan araç terminali veri güncelleme işleminden stok miktarlarını güncellemesi gerekmektedir.";
                    break;
                case 17:
                    // Value 17 is opening an order to the head office for vehicle stock.
                    this.txtYardim.Text = "Merkeze Sipariş Aç" + "\r\n" + "Bu alan araç içi ürünleriniz için merkeze sipariş talebi açmanızı sağlar." + "\r\n" + "Açılan siparişler ana listeleme ekranında gözükecektir.";
                    break;
                case 18:
                    // Value 18 is the list of orders sent to the head office, which are added once
                    // approved.
                    this.txtYardim.Text = "Merkeze Sipariş Listeleri" + "\r\n" + "Bu alan merkeze açmış olduğunuz sipariş taleplerinin listelenmesini sağlar." + "\r\n" + "Açılan siparişler onaylanınca sisteminize eklenir.";
                    break;
                case 19:
                    // Value 19 is an operations menu list limited by the current licence, which
                    // points to the dealer for other licence types.
                    this.txtYardim.Text = "Kobi İşlemleri Listesi" + "\r\n" + "Bu Alanda Mevcut Lisansınız dahilinde Kullanabileceğiniz Pratik Menüler Bulunmaktadır." + "\r\n" + "Bir Diğer Lisans Türü Ve içerikleri için Bayiniz İle Görüşünüz.";
                    break;
                case 20:
                    // Value 20 is the ERP operations list, also limited by the licence.
                    this.txtYardim.Text = "ERP İşlemleri Listesi" + "\r\n" + "Bu Alanda Mevcut Lisansınız dahilinde Kullanabileceğiniz Pratik-Detaylı Menüler Bulunmaktadır." + "\r\n" + "Bir Diğer Lisans Türü Ve içerikleri için Bayiniz İle Görüşünüz.";
                    break;
                case 21:
                    // Value 21 is the licence check screen.
                    this.txtYardim.Text = "Lisans Kontrol" + "\r\n" + "Bu Alanda Mevcut Lisansınız dahilinde İlgili Menüden Devam Edebilirsiniz." + "\r\n" + "Bir Diğer Lisans Türü Ve içerikleri için Bayiniz İle Görüşünüz.";
                    break;
            }
        }

        /// <summary>
        /// Bound to the KAPAT menu item in InitializeComponent, so choosing that item closes the
        /// help form.
        /// </summary>
        private void mnKapat_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Hooked to the text box's TextChanged event in InitializeComponent; the empty body means
        /// the constructor's text assignment triggers nothing further.
        /// </summary>
        private void txtYardim_TextChanged(object sender, EventArgs e)
        {
        }
    }
}
