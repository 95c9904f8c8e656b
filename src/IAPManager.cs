/*
 * Registers store products with Unity IAP and, when a purchase completes, credits the matching
 * reward to the static InGameData state and saves it. Start builds one configuration from the
 * inspector-set ids and starts initialization with this object as listener. Premium and the
 * character bundle are non-consumables; the mixed bundle and the cookie and crystal packs are
 * consumables. The store later calls OnInitialized, which stores the controller that
 * OnPurchaseClicked and RestorePurchases need; before that, both return without effect.
 * ProcessPurchase compares the product id against every configured id, so equal indexes in
 * charList, cookielist/cookiepoints and crystallist/crystalpoints must line up.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;
using UnityEngine.UI;

public class IAPManager : MonoBehaviour, IStoreListener
{
    private IStoreController controller;
    private IExtensionProvider extensions;

    public string premium = "premium";
    /// <summary>
    /// Index i here maps directly to InGameData.characterList slot i when bought, so the order must
    /// match the character order in the save data.
    /// </summary>
    public string[] charList;
    public string[] cookielist;
    public string[] crystallist;
    /// <summary>
    /// crystalpoints[i] is the amount granted for crystallist[i]; it needs at least as many entries
    /// as crystallist, or a match on a later id indexes past its end.
    /// </summary>
    public int[] crystalpoints;
    /// <summary>
    /// cookiepoints[i] is the amount granted for cookielist[i], with the same length requirement
    /// against cookielist.
    /// </summary>
    public int[] cookiepoints;

    public string mixedbundle = "mixedbundle";
    public string characterbundle = "characterbundle";

    public AudioSource ad;
    // Start is called before the first frame update
    void Start()
    {
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        builder.AddProduct(premium, ProductType.NonConsumable);

        builder.AddProduct(mixedbundle, ProductType.Consumable);
        builder.AddProduct(characterbundle, ProductType.NonConsumable);

        for (int i = 0; i < charList.Length; i++)
        {
            builder.AddProduct(charList[i], ProductType.NonConsumable);
        }
        for (int i = 0; i < cookielist.Length; i++)
        {
            builder.AddProduct(cookielist[i], ProductType.Consumable);
        }
        for (int i = 0; i < crystallist.Length; i++)
        {
            builder.AddProduct(crystallist[i], ProductType.Consumable);
        }


        // Initialization is asynchronous; until the store answers through OnInitialized or
        // OnInitializeFailed, controller stays null and purchase clicks are ignored.
        UnityPurchasing.Initialize(this, builder);
        // Replaces any inspector value with this object's AudioSource, which ProcessPurchase plays
        // after every purchase.
        ad = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    private bool IsInitialized()
    {
        return controller != null;
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        var appleExtensions = extensions.GetExtension<IAppleExtensions>();

        appleExtensions.RestoreTransactions((result) => {
            if (result)
            {

            }

        });
        // Assigned only after the Apple restore call, so IsInitialized turns true once these two
        // lines run.
        this.controller = controller;
        this.extensions = extensions;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
    }

    public void OnPurchaseClicked(string productId)
    {
        if (!IsInitialized())
        {
            return;
        }
        // The outcome arrives later through ProcessPurchase or OnPurchaseFailed, not from this
        // call.
        controller.InitiatePurchase(productId);

    }

    public void RestorePurchases()
    {

        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");

            return;

        }



        // Restoring is attempted only on Apple players; restored purchases come back through
        // ProcessPurchase, and other platforms just log.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||

            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");

            var appleExtensions = extensions.GetExtension<IAppleExtensions>();
            appleExtensions.RestoreTransactions((result) => {

                Debug.Log("RestorePurchases continuing: " + result +

                    ". If no further messages, no purchases available to restore.");
            });


        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }

    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {

        // Ordinal comparison, so ids must match exactly, including case.
        if (string.Equals(e.purchasedProduct.definition.id, premium, System.StringComparison.Ordinal))
        {
            InGameData.premium = true;
        }
        
        
        
        
        
        // The mixed bundle grants fixed amounts of both currencies rather than reading from the
        // points arrays.
        if (string.Equals(e.purchasedProduct.definition.id, mixedbundle, System.StringComparison.Ordinal))
        {
            InGameData.cookies = InGameData.cookies + 27000;
            InGameData.cystals = InGameData.cystals + 7000;
        }

        if (string.Equals(e.purchasedProduct.definition.id, characterbundle, System.StringComparison.Ordinal))
        {
            // Unlocks slots 1 and 2 directly, independent of charList; characterList must already
            // hold at least three entries, which SetData's twenty-slot seed provides.
            InGameData.characterList[1] = 1;
            InGameData.characterList[2] = 1;
        }

        // These checks are not exclusive: an id present in several lists is credited once per
        // list, though each loop stops at its first hit.
        for (int i = 0; i < charList.Length; i++)
        {
            if (string.Equals(e.purchasedProduct.definition.id, charList[i], System.StringComparison.Ordinal))
            {
                InGameData.characterList[i] = 1;
                break;
            }
        }

        for (int i = 0; i < cookielist.Length; i++)
        {
            if (string.Equals(e.purchasedProduct.definition.id, cookielist[i], System.StringComparison.Ordinal))
            {
                // Example: with cookielist {"c1","c2"} and cookiepoints {500,1200}, buying "c2"
                // matches at i = 1 and adds 1200 cookies.
                InGameData.cookies = InGameData.cookies + cookiepoints[i];
                break;
            }
        }
        for (int i = 0; i < crystallist.Length; i++)
        {
            if (string.Equals(e.purchasedProduct.definition.id, crystallist[i], System.StringComparison.Ordinal))
            {
                InGameData.cystals = InGameData.cystals + crystalpoints[i];
                break;
            }
        }

        Debug.Log("Bought " + e.purchasedProduct.definition.id);
        ad.Play();
        // Saves locally and, when the PlayerDataIn flag is 1, pushes to the online database before
        // the purchase is confirmed.
        InGameData.SaveData();

        // Complete tells the store the reward has been delivered, so the store will not hand this
        // purchase back again.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
    }
}
