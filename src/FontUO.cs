/// <summary>
/// Holds an index and a width, both set by its constructor.
/// </summary>
public class FontUO
{
    public int index;
    public float width;
    public FontUO(int index,float width)
    {
        this.index = index;
        this.width = width;
    }
}
