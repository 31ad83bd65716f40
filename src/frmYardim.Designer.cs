namespace EVSAZO
{
  using System.Drawing;
  using System.Windows.Forms;

  public partial class frmYardim : Form
  {
    private void InitializeComponent()
    {
      mainMenu1 = new MainMenu();
      menuItem1 = new MenuItem();
      mnKapat = new MenuItem();
      txtYardim = new TextBox();
      SuspendLayout();
      mainMenu1.MenuItems.Add(menuItem1);
      mainMenu1.MenuItems.Add(mnKapat);
      menuItem1.Text = "--";
      mnKapat.Text = "KAPAT";
      mnKapat.Click += new System.EventHandler(mnKapat_Click);
      txtYardim.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      txtYardim.BackColor = Color.FromArgb(149, 224, 161);
      txtYardim.Location = new Point(0, 0);
      txtYardim.Multiline = true;
      txtYardim.Name = "txtYardim";
      txtYardim.ScrollBars = ScrollBars.Vertical;
      txtYardim.Size = new Size(237, 265);
      txtYardim.TabIndex = 0;
      txtYardim.TextAlign = HorizontalAlignment.Center;
      txtYardim.TextChanged += new System.EventHandler(txtYardim_TextChanged);
      AutoScaleDimensions = new SizeF(96F, 96F);
      AutoScaleMode = AutoScaleMode.Dpi;
      AutoScroll = true;
      ClientSize = new Size(240, 268);
      Controls.Add(txtYardim);
      Menu = mainMenu1;
      Name = "frmYardim";
      Text = "MENÜ YARDIMCISI";
      ResumeLayout(false);
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
        components.Dispose();
      base.Dispose(disposing);
    }
  }
}
