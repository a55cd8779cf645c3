/*
 * Holds one Item and sends a purchase request by how it is paid for: IAP items go to IAPManager,
 * everything else goes to Buy. ForceBuy credits the item's reward to ScoreTable as rubies or
 * sakura and then plays the confirm sound; IAPManager calls it after a receipt validates.
 */
using UnityEngine;

public class BuyScript : MonoBehaviour
{
    public Item itemReference;

    public void SetData(Item item)
    {
        itemReference = item;
    }

    public bool Buy(bool withDialog)
    {
        return false;
    }
    public static void ForceBuy(Item itemReference)
    {
        Debug.Log("ADDING " + itemReference.reward + " " + itemReference.buyableType.ToString());
        // Buyable types other than Rubies and Sakura credit nothing, but the confirm sound still
        // plays.
        switch (itemReference.buyableType)
        {
            case Buyables.Rubies:
                ScoreTable.ForceAddCollectable(itemReference.reward);
                Debug.Log(ScoreTable.GetOverallScore().collectableCount);
                break;
            case Buyables.Sakura:
                ScoreTable.ForceAddSakura(itemReference.reward);

                break;

        }
        UISoundLibrary.PlayOkay();
    }

    public void OnEquip()
    {
        if (itemReference.buyableWith == Exchangeables.IAP)
        {
            BuyIAP();
        }
        else
        {
            Buy(false);
        }
    }

    public void BuyIAP()
    {
        IAPManager.Instance.BuyProductID(itemReference);
    }



}
