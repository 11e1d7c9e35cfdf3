using UnityEngine;

/// <summary>
/// An item list (neon colours, stickers). SelectionMenu calls it on the parent list of the tapped item.
/// </summary>
public abstract class ContentHandler : MonoBehaviour
{
    public abstract void InitContent();

    public abstract void RefreshIgnorePurchase();

    public abstract void RefreshAfterPurchase(GameObject o);
}
