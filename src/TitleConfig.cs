/// <summary>
/// Pairs a language text id with a width value.
/// </summary>
internal struct TitleConfig
{
	public int lgid;

    public int width;

    public TitleConfig(int _lgid, int _w)
    {
        lgid = _lgid;
        width = _w;
    }
}
