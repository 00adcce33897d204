/*
 * Startup step: sets screen and timing, then half a second later reads the language list from
 * ly.xml into GamePorxy.languageDic, runs the proxy's init calls, picks the saved language and
 * fills its strings from la/la_<id>.xml before loading the start scene asynchronously.
 */
using Assets.scripts.model;
using Assets.scripts.mediators;
using System.Security;
using System.Xml;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Loading : GameBaseMediator
{
    public GameObject loadingTXT;
    // Use this for initialization
    void Start()
    {
        Screen.SetResolution(1920, 1080, true);
        Application.targetFrameRate = -1;
        Time.timeScale = 1;
        GamePorxy.getInstance().languageDic = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<string, string>>();


        Invoke("loadXML", 0.5f);
    }
    private void loadXML()
    {
        XmlDocument doc = new XmlDocument();
        // With no resolver, external DTDs and entities named in the file are not fetched.
        doc.XmlResolver = null;
        doc.Load("ly.xml");
        XmlNodeList xnList = doc.DocumentElement.GetElementsByTagName("language");

        for (int i = 0; i < xnList.Count; i++)
        {
            XmlElement element = (XmlElement)xnList[i];

            string id = element.GetAttribute("id");
            // int.Parse throws if an id attribute is missing or not numeric, which stops the rest
            // of loading.
            int ids = int.Parse(id);
            string name = element.GetAttribute("name");
            GamePorxy.getInstance().languageDic[ids] = new System.Collections.Generic.Dictionary<string, string>();
            GamePorxy.getInstance().languageDic[ids]["id"] = id;
            GamePorxy.getInstance().languageDic[ids]["name"] = name;

        }
        GamePorxy.getInstance().initData();
        GamePorxy.getInstance().initPrice();
        GamePorxy.getInstance().initkey();

        GamePorxy.getInstance().languageId = PlayerPrefs.GetInt("languageId");

        // GetInt returns 0 when no language was ever saved, so a first run falls back to id 1.
        if (GamePorxy.getInstance().languageId == 0)
        {
            GamePorxy.getInstance().languageId = 1;
        }
        loadLa();
        SceneManager.LoadSceneAsync("start");
    }

    /// <summary>
    /// Needs languageDic to hold an entry for languageId from ly.xml already, or the indexer
    /// throws; each child element's tag becomes a key and its text the value.
    /// </summary>
    private void loadLa()
    {
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.Load("la/la_" + GamePorxy.getInstance().languageId + ".xml");

        XmlElement element = doc.DocumentElement;

        int id = GamePorxy.getInstance().languageId;
        foreach (XmlElement item in element)
        {

            GamePorxy.getInstance().languageDic[id][item.Name] = item.InnerText;
        }
    }
}
