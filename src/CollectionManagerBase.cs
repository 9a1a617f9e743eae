using System.Collections.Generic;

/// <summary>
/// Этот класс не является Monobehavior, он не должен прикрепляться никуда, он просто содержит цельную коллекцию всех предметов в Items
/// </summary>
public static class CollectionManagerBase
{
    /// <summary>
    /// Null until CollectionManager.Awake parses its JSON; after a failed parse it stays null.
    /// </summary>
    public static List<CollectionItem> Items;
}
