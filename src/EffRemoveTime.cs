/*
 * Destroys its own GameObject destoryTime seconds after Start, 0.3 by default.
 */
using UnityEngine;

public class EffRemoveTime : MonoBehaviour
{
    public float destoryTime=0.3f;
    void Start()
    {

        Invoke("remove", destoryTime);
    }
    void remove()
    {
        GameObject.Destroy(gameObject);
    }
}
