using UnityEngine;

/// <summary>
/// An item list of the colour screen. SelectionMenu calls it on the parent list of the tapped item.
/// </summary>
public abstract class ContentHandler : MonoBehaviour
{
    public abstract void InitContent();

    public abstract void RefreshIgnorePurchase();

    public abstract void RefreshAfterPurchase(GameObject o);
}
