/// <summary>
/// Plain data holder pairing an integer FisTipi with an Aciklama text.
/// </summary>
public class clsFisler
{
    public int FisTipi { get; set; }
    public string Aciklama { get; set; }

    public clsFisler()
    {
    }
}
