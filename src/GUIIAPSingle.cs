/*
 * Runs one in-app purchase, optionally behind a confirmation dialog, and reports the outcome
 * through a single bool callback. Buy stores the product and callback in static fields, then each
 * dialog or store callback in the chain reads them back. Because that state is static, a second
 * Buy before the first finishes replaces both the product and the callback. The callback gets true
 * only on store success; a declined dialog or a failed purchase both end in false.
 */
using UnityEngine;

public class GUIIAPSingle
{
    static IAPID iapID;
    static GUIInAppPurchaseCallback exitCallback;
    
    public static void Buy(IAPID iapID, GUIInAppPurchaseCallback exitCallback, GUIDialogBoxType dialogBoxType)
    {
        GUIIAPSingle.iapID = iapID;
        GUIIAPSingle.exitCallback = exitCallback;
        
        // None means no confirmation dialog; the store purchase starts at once.
        if (dialogBoxType != GUIDialogBoxType.None)
        {
            // The dialog's answer goes to ConfirmBuyInAppStoreCallback, which starts the purchase
            // only on Yes.
            GUIDialogBox.ShowDecisionDialog(dialogBoxType, ConfirmBuyInAppStoreCallback);
        }
        else //auto start if no dialog
        {
            GUIDialogBox.ShowInfoDialog(GUIDialogBoxType.ConnectingToAppStore);
            InAppPurchase.Buy(iapID, InAppPurchaseCompleted);
        }
    }

    static void ConfirmBuyInAppStoreCallback(GUIDialogBoxResult res)
    {
        if (res == GUIDialogBoxResult.Yes)
        {
            GUIDialogBox.ShowInfoDialog(GUIDialogBoxType.ConnectingToAppStore);
            InAppPurchase.Buy(iapID, InAppPurchaseCompleted);
        }
        else
        {
            // Any answer other than Yes counts as a cancel and reports false without contacting
            // the store.
            exitCallback(false);
        }
    }

    static void InAppPurchaseCompleted(IAPID id, bool success)
    {
        // The connecting dialog shown before InAppPurchase.Buy is closed here whatever the result.
        GUIDialogBox.Hide();
        if (success)
        {
            exitCallback(true);
        }
        else //Show fail
        {
            // On failure the exit callback is delayed until the player confirms the
            // ConnectionFailed dialog.
            GUIDialogBox.ShowConfirmDialog(GUIDialogBoxType.ConnectionFailed, ConnectionFailedConfirm);
        }
    }

    static void ConnectionFailedConfirm(GUIDialogBoxResult res)
    {
        // The dialog result is ignored; every path out of the failure dialog reports false.
        exitCallback(false);
    }
}
