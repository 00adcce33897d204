// Stand-in for the NGUI toolkit: widgets that keep what the game sets, the event listener and drag-drop item that the
// host fires as NGUI's camera would on a click, a hover or a drag. No drawing.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public float alpha = 1f;
    public Color color = new Color(1, 1, 1, 1);
    public int depth;
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget
{
    public string spriteName = "";
}

public class UITexture : UIWidget
{
}

public class UIPanel : MonoBehaviour
{
    public float alpha = 1f;
    public Vector2 clipOffset;
}

public class UICamera : MonoBehaviour
{
    /// <summary>Kept as the game sets it; the host's clicks do not read it.</summary>
    public LayerMask eventReceiverMask = -1;
}

public class UIEventListener : MonoBehaviour
{
    public delegate void BoolDelegate(GameObject go, bool state);
    public BoolDelegate onPress;
    public BoolDelegate onHover;

    public static UIEventListener Get(GameObject go) => go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();
}

public class UIDragDropItem : MonoBehaviour
{
    public bool interactable = true;

    protected virtual void OnDragDropStart() { }
    protected virtual void OnDragDropRelease(GameObject surface) { }

    /// <summary>What NGUI's camera does on a drag that ends over surface; false when the item can't be dragged.</summary>
    public bool Drag(GameObject surface)
    {
        if (!interactable) return false;
        OnDragDropStart();
        OnDragDropRelease(surface);
        return true;
    }
}
