/*
 * On every enable, sets each object's active state from the status entry at the same index.
 */
using UnityEngine;

public class MenuSystem : MonoBehaviour {

    public bool[] status;
    public GameObject[] objects;

    void OnEnable()
    {
        for(int i = 0; i < objects.Length; i++)
        {
            objects[i].SetActive(status[i]);
        }
    }
}
