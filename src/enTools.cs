/// <summary>
/// Tools of the plane repair game.
/// </summary>
public enum enTools
{
    None,
    Hammer,
    Wrench,
    Extinguisher
}
