/*
 * Forwards purchase restores to the IAP manager. RefreshStore, called from Awake, does nothing.
 */
using UnityEngine;

public class IAPUpdate : MonoBehaviour {
    // Use this for initialization
    void Awake() {
        RefreshStore();
    }

    public void RefreshStore() {

    }

    public void RestorePurchases() {
        IAPManager.Instance.RestorePurchases();
    }
}
