/*
 * Sets itself as the static Instance on Awake and fills CoinPacks with every Item asset found
 * under the Rewards resources folder.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class AssetList : MonoBehaviour
{
    int cowsUnlocked;

    public static AssetList Instance { get; private set; }

    public void Initialize()
    {
        Instance = this;
    }

    private void Awake()
    {
        Initialize();
        // Appends to whatever the inspector already put in CoinPacks, so entries assigned in the
        // scene come first.
        CoinPacks.AddRange(Resources.LoadAll("Rewards", typeof(Item)).Cast<Item>());
    }

    public List<Item> CoinPacks;

    public static Item GetItem(Buyables itemType, string itemName)
    {
        return null;
    }
    public static Item GetItem(Buyables itemType, int index)
    {
        return null;
    }



}
