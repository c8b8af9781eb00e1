/*
 * Shows details for one saved cat through a single static instance. Init hooks the close button
 * and caches the labels and the CatPos anchor, so it must run before ShowInfo, which fills the
 * labels, replaces the model under CatPos and shows the panel.
 */
using UnityEngine;

public class InfoPanel : PanelBase
{
    public InfoPanel()
    {
        
    }

    private UIButton closeButton;
    private UILabel name;
    private UILabel level;
    private Transform catpos;

    private static InfoPanel _instance = new InfoPanel();

    public static InfoPanel GetInstance()
    {
        return _instance;
    }
    public void Init()
    {
        transform.FindChild("CloseBtn").GetComponent<UIEventListener>().onClick += OnClick;
        name = transform.FindChild("nameLabel").GetComponent<UILabel>();
        level = transform.FindChild("levelLabel").GetComponent<UILabel>();
        catpos = transform.FindChild("CatPos");
    }

    public void ShowInfo(CatSave cat)
    {
        name.text = cat.name;
        level.text = cat.lv.ToString();
        // Destroy takes effect at the end of the frame, so clearing children inside this loop does
        // not skip any.
        foreach (Transform child in catpos)
        {
            Object.Destroy(child.gameObject);
        }
        GameObject prefab = Resources.Load("Prefabs/Cat0"+cat.id) as GameObject;
        GameObject model = Object.Instantiate(prefab, catpos) as GameObject;
        model.transform.localScale = Vector3.one;
        model.transform.localPosition = Vector3.zero;
        Show(true);
    }

    void OnClick(GameObject obj)
    {
        if (obj.name=="CloseBtn")
        {
            Show(false);
        }
    }
}
