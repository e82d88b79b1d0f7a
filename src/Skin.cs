/// <summary>
/// The characters' colours, in the order the skin buttons step through them.
/// </summary>
public enum Skin
{
    Red,
    Blue,
    Cyan,
    Green,
    LightBule,
    Orange,
    Purple,
    Yellow
}
