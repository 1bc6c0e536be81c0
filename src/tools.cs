/// <summary>
/// Tools of the jungle clearing and dust erasing games.
/// </summary>
public enum tools
{
    none,
    knife,
    mault
}
