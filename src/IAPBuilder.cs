/*
 * On the first enable, loads every Item asset under the IAP resources folder and creates one
 * display per item under the panel, filling each display before parenting it. Later enables skip
 * the build. Both before and after the build, the scroll is reset to the bottom.
 */
using UnityEngine;
using UnityEngine.UI;

public class IAPBuilder : MonoBehaviour {
    public GameObject panel;
    public GameObject inAppDisplayPrefab;
    public ScrollRect scroller;

    private bool initialized;

    void OnEnable() {
        scroller.verticalNormalizedPosition = 0;
        if (!initialized) {
            initialized = true;

            Object[] _objList = Resources.LoadAll("IAP", typeof(Item));
            for (int i = 0; i < _objList.Length; i++) {
                GameObject _go = Instantiate(inAppDisplayPrefab);
                _go.GetComponent<InAppInterfaceTemplate>().itemReference = (Item)_objList[i];
                _go.GetComponent<InAppInterfaceTemplate>().UpdateContent();
                _go.transform.SetParent(panel.transform);
                _go.transform.localScale = new Vector3(1, 1, 1);
            }
        }

        scroller.verticalNormalizedPosition = 0;
    }
}
