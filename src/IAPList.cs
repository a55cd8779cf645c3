/*
 * Builds and holds the store's product objects and credits purchases. BuildIAPList creates a fixed
 * set of eight GameObjects, each carrying a BuyIAP with product id, price, reward, names and icon.
 * AwardIAP later looks up a purchased id in that array and adds the reward to the ruby or sakura
 * balance in ScoreTable, so it depends on BuildIAPList having run first.
 */
using UnityEngine;

public class IAPList : MonoBehaviour {
    static public IAPList iapObject;
    public GameObject[] iapList;
    public Sprite[] icons;

    /// <summary>
    /// Runs at construction, so iapObject refers to the most recently constructed instance.
    /// </summary>
    public IAPList() {
        iapObject = this;
    }

    /// <summary>
    /// Creates a bare GameObject holding a BuyIAP filled with the given product data, and names the
    /// object after the product id.
    /// </summary>
    private GameObject CreateIAP( CurrencyType currencyType, string inappID, decimal price, int reward, string displayName, string displayDescription, Sprite icon ) {
        GameObject tempiapdisplay = new GameObject();
        tempiapdisplay.AddComponent<BuyIAP>();
        tempiapdisplay.GetComponent<BuyIAP>().currencyType = currencyType;
        tempiapdisplay.GetComponent<BuyIAP>().inappID = inappID;
        tempiapdisplay.GetComponent<BuyIAP>().price = price;
        tempiapdisplay.GetComponent<BuyIAP>().reward = reward;
        tempiapdisplay.GetComponent<BuyIAP>().displayName = displayName;
        tempiapdisplay.GetComponent<BuyIAP>().displayDescription = displayDescription;
        tempiapdisplay.GetComponent<BuyIAP>().icon = icon;
        tempiapdisplay.transform.name = inappID;
        return tempiapdisplay;
    }

    /// <summary>
    /// Destroys any products left from an earlier call, then rebuilds an array of eight: four ruby
    /// packs and four sakura packs. icons must hold at least eight sprites. Descriptions format
    /// rewards with N0, so 20000 becomes 20,000 under an English culture.
    /// </summary>
    public void BuildIAPList() {
        Debug.Log( "Refreshing IAP List" );
        if (iapList != null && iapList.Length > 0) {
            for (int i = 0; i < iapList.Length; i++) {
                if (iapList[i] != null) {
                    Destroy( iapList[i] );
                }
            }
        }

        iapList = new GameObject[8];

        #region rubies
        // 0.05  0.99
        iapObject.iapList[0] = CreateIAP( CurrencyType.Ruby, "com.melvifen.ninjaproject.inapp.005", 0.99M, 7500, "Handful of Rubies", 7500.ToString( "N0" ) + " Rubies", icons[0] );

        // 0.01    1.99
        iapObject.iapList[1] = CreateIAP( CurrencyType.Ruby, "com.melvifen.ninjaproject.inapp.001", 1.99M, 20000, "Pouch of Rubies", 20000.ToString( "N0" ) + " Rubies", icons[1] );

        // 0.02  2.99
        iapObject.iapList[2] = CreateIAP( CurrencyType.Ruby, "com.melvifen.ninjaproject.inapp.002", 2.99M, 40000, "Bag of Rubies", 40000.ToString( "N0" ) + " Rubies", icons[2] );

        // 0.06   4.99
        iapObject.iapList[3] = CreateIAP( CurrencyType.Ruby, "com.melvifen.ninjaproject.inapp.006", 4.99M, 80000, "Big bag of Rubies", 80000.ToString( "N0" ) + " Rubies", icons[3] );
        #endregion

        #region sakura
        // 0.07 0.99
        iapObject.iapList[4] = CreateIAP( CurrencyType.Sakura, "com.melvifen.ninjaproject.inapp.007", 0.99M, 50, "Bouquet of Sakura", 50.ToString( "N0" ) + " Sakuras", icons[4] );

        // 0.03 1.99
        iapObject.iapList[5] = CreateIAP( CurrencyType.Sakura, "com.melvifen.ninjaproject.inapp.003", 1.99M, 150, "Basket of Sakura", 150.ToString( "N0" ) + " Sakuras", icons[5] );

        // 0.04  2.99 
        iapObject.iapList[6] = CreateIAP( CurrencyType.Sakura, "com.melvifen.ninjaproject.inapp.004", 2.99M, 330, "Bundle of Sakura", 330.ToString( "N0" ) + " Sakuras", icons[6] );

        // 0.08 4.99
        iapObject.iapList[7] = CreateIAP( CurrencyType.Sakura, "com.melvifen.ninjaproject.inapp.008", 4.99M, 600, "Tree of Sakura", 600.ToString( "N0" ) + " Sakuras", icons[7] );
        #endregion
    }

    /// <summary>
    /// Scans in array order for the first product whose id equals key and credits its reward to
    /// that product's currency. An unknown key credits nothing, and no entry may be null.
    /// </summary>
    public void AwardIAP( string key ) {
        for (int i = 0; i < iapList.Length; i++) {
            if (key.Equals( iapList[i].GetComponent<BuyIAP>().inappID )) {
                switch (iapList[i].GetComponent<BuyIAP>().currencyType) {
                    case CurrencyType.Ruby:
                    ScoreTable.ForceAddCollectable( iapObject.iapList[i].GetComponent<BuyIAP>().reward );
                    break;
                    case CurrencyType.Sakura:
                    ScoreTable.ForceAddSakura( iapObject.iapList[i].GetComponent<BuyIAP>().reward );
                    break;
                }
                break;
            }
        }
    }
}
