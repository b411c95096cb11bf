namespace Keza.Model
{
    /// <summary>
    /// The symbols that a thought can show as its icon, drawn from the icon font.
    /// </summary>
    public enum GlyphIcon
    {
        None = 0,
        AtSign = 1
    }
}
