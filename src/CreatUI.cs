/*
 * Loads prefabs from Resources and clones them as UI panels, free scene objects or children of a
 * given transform, resetting local position and scale so each clone sits at its parent's origin.
 * One shared instance is handed out by getInstance, and the class also switches which layer the
 * UICamera under UI Root/Camera sends events to.
 */
using Assets.scripts.unitl;
using UnityEngine;


public class CreatUI : MonoBehaviour
{

    static CreatUI _instance;

    /// <summary>
    /// Creates the shared instance on the first call and returns that same one on every later call.
    /// </summary>
    public static CreatUI getInstance()
    {
        if (_instance == null)
        {
            _instance = new CreatUI();
        }
        return _instance;
    }


    /// <summary>
    /// parentName is a hierarchy path looked up with GameObject.Find; if nothing matches it, or
    /// panelurl loads no prefab, the call throws instead of returning null.
    /// </summary>
    public GameObject creatPanel(string panelurl,string parentName="UI Root/Camera")
    {
        UnityEngine.GameObject panel = GameObject.Instantiate(Resources.Load(panelurl) as UnityEngine.GameObject, GameObject.Find(parentName).transform.position, Quaternion.identity);

        // Assigning parent keeps the world position, so the local position and scale are reset
        // right after to put the panel at the parent's origin at unit scale.
        panel.transform.parent = GameObject.Find(parentName).transform;
        panel.transform.localPosition = new Vector3(0, 0, 0);
        panel.transform.localScale = new Vector3(1f, 1f, 1f);
        return panel;
    }
    /// <summary>
    /// Spawns the prefab at the world origin with no parent.
    /// </summary>
    public GameObject creatScene(string sceneurl)
    {
        UnityEngine.GameObject panel = GameObject.Instantiate(Resources.Load(sceneurl) as UnityEngine.GameObject, new Vector3(0, 0, 0), Quaternion.identity);

        panel.transform.localPosition = new Vector3(0, 0, 0);
        return panel;
    }
    /// <summary>
    /// Parents the clone and gives it zero local position and unit scale; the four-argument
    /// overload builds on this and then moves the clone.
    /// </summary>
    public GameObject creatObj(string url, Transform parent)
    {
        UnityEngine.GameObject obj = GameObject.Instantiate(Resources.Load(url) as UnityEngine.GameObject, new Vector3(0, 0, 0), Quaternion.identity);

        obj.transform.parent = parent;
        obj.transform.localPosition = new Vector3(0, 0, 0);
        obj.transform.localScale = new Vector3(1f, 1f, 1f);
        return obj;
    }
    /// <summary>
    /// Like the two-argument form, but placed at pos: a world position when isWorld is set, else
    /// a position under parent.
    /// </summary>
    public GameObject creatObj(string url, Transform parent, bool isWorld, Vector3 pos)
    {
        UnityEngine.GameObject obj = creatObj(url, parent);
        if (isWorld)
        {
            obj.transform.position = pos;
        }
        else
        {
            obj.transform.localPosition = pos;
        }
        return obj;
    }
    /// <summary>
    /// true sends camera events only to the ui2 layer, false back to the UI layer; GetMask turns
    /// each layer name into its bit.
    /// </summary>
    public void setCameral(bool boolean)
    {
        string url = "UI Root/Camera";
        if (boolean)
        {
            GameObject.Find(url).GetComponent<UICamera>().eventReceiverMask =
            UnityEngine.LayerMask.GetMask(new string[] { "ui2" });

        }
        else
        {

            GameObject.Find(url).GetComponent<UICamera>().eventReceiverMask =
            UnityEngine.LayerMask.GetMask(new string[] { "UI" });
        }
    }

    public void destory(GameObject g)
    {
        GameObject.Destroy(g);
    }

}
