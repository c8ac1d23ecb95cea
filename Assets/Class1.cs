namespace Assets
{
    /// <summary>Anchor type of the assembly that embeds the web assets, images and i18n tables.</summary>
    public class Class1
    {
    }
}
