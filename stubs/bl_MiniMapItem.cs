// Stand-in for the minimap asset's item: HideItem hides this object's minimap icon.
using UnityEngine;

public class bl_MiniMapItem : MonoBehaviour
{
    public bool hidden;

    public void HideItem()
    {
        hidden = true;
    }
}
