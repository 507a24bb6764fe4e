/// <summary>
/// Items a player can take into a round; UseItemHelper.Use applies them.
/// </summary>
public enum EPlayerItemType
{
    Shoes,
    Cleaning
}
