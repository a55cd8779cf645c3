// The in-app store's products: the IAP catalogue of the persistent objects (IAPBuyables) and the store's rows,
// the Item assets under Resources "IAP" that IAPBuilder lists. Four ruby packs and four sakura packs.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Headless;
using UnityEngine.Purchasing;
using static Player.SceneKit;

namespace Player
{
    public static class Store
    {
        static readonly (string id, Buyables currency, int reward, float price)[] s_Packs =
        {
            ("rubies_small", Buyables.Rubies, 1000, 0.99f), ("rubies_medium", Buyables.Rubies, 6000, 4.99f),
            ("rubies_large", Buyables.Rubies, 15000, 9.99f), ("rubies_huge", Buyables.Rubies, 40000, 19.99f),
            ("sakura_small", Buyables.Sakura, 10, 0.99f), ("sakura_medium", Buyables.Sakura, 60, 4.99f),
            ("sakura_large", Buyables.Sakura, 150, 9.99f), ("sakura_huge", Buyables.Sakura, 400, 19.99f),
        };

        public static List<IAPItem> Products()
        {
            var items = new List<IAPItem>();
            foreach (var pack in s_Packs)
                items.Add(new IAPItem { productType = ProductType.Consumable, name = pack.id, appleProductName = pack.id, googleProductName = pack.id });
            return items;
        }

        /// <summary>Registers the store's Item assets under Resources "IAP".</summary>
        public static void RegisterItems()
        {
            foreach (var pack in s_Packs)
            {
                GameObject asset = Prefab(pack.id);
                Item item = Add<Item>(asset);
                item.displayName = pack.reward + " " + pack.currency;
                item.itemDescription = "A pack of " + pack.reward + " " + pack.currency.ToString().ToLower();
                item.previewImage = BlankSprite(pack.id);
                item.buyableType = pack.currency;
                item.buyableWith = Exchangeables.IAP;
                item.price = pack.price;
                item.iapProductName = pack.id;
                item.reward = pack.reward;
                Engine.RegisterResource("IAP/" + pack.id, asset);
            }
        }
    }
}
