// Stand-in for the minimap asset's item: there is no minimap drawn here, so it only records that the item
// was taken off it.
using UnityEngine;

public class bl_MiniMapItem : MonoBehaviour
{
    public bool hidden;

    public void HideItem()
    {
        hidden = true;
    }
}
