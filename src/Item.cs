/*
 * Inspector-edited store entry: what it shows, what it grants, how it is paid for, and its IAP
 * product id.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item : MonoBehaviour
{
    [Header("Item")]
    public string displayName;
    public string itemDescription;
    public Sprite previewImage;
    public Buyables buyableType;
    public Exchangeables buyableWith;
    public float price;

    [Header("IAP Options")]
    public string iapProductName;

    public int reward;
}
