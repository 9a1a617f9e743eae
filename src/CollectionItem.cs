/// <summary>
/// Plain data record for one collectible: id, display name, sprite name and description.
/// </summary>
public class CollectionItem
{
    public string ItemId;
    public string Name;
    public string Sprite;
    public string Description;
}
