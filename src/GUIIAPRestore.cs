/// <summary>
/// Class that handles in app purchases restore, used only for iPhone
/// </summary>
public class GUIIAPRestore
{
    /// <summary>
    /// Exit callback with is called after restore process
    /// </summary>
    private static GUIInAppPurchaseCallback exitCallback;

    /// <summary>
    /// Starts in app purchase restore operation
    /// </summary>
    public static void Restore(GUIInAppPurchaseCallback exitCallback, GUIDialogBoxType dialogBoxType)
    {
        // Only one restore can be pending; a new call replaces the stored callback.
        GUIIAPRestore.exitCallback = exitCallback;
        if (dialogBoxType != GUIDialogBoxType.None)
        {
            GUIDialogBox.ShowDecisionDialog(dialogBoxType, ConfirmRestoreInAppStoreCallback);
        }
        else
        {
            GUIDialogBox.ShowInfoDialog(GUIDialogBoxType.ConnectingToAppStore);
            InAppPurchase.RestorePurchases(InAppRestoreCompleted);
        }
    }

    /// <summary>
    /// Confirm dialog callback
    /// </summary>
    /// <param name="res">Confirmation result</param>
    private static void ConfirmRestoreInAppStoreCallback(GUIDialogBoxResult res)
    {
        if (res == GUIDialogBoxResult.Yes) // Open store
        {
            GUIDialogBox.ShowInfoDialog(GUIDialogBoxType.ConnectingToAppStore);
            InAppPurchase.RestorePurchases(InAppRestoreCompleted);
        }
        else // Cancel restoration
        {
            exitCallback(false);
        }
    }

    /// <summary>
    /// Restore process completed
    /// </summary>
    /// <param name="id">ID of restored item</param>
    /// <param name="success">If restore completed successfully</param>
    private static void InAppRestoreCompleted(IAPID id, bool success)
    {
        // IAPID.None marks the end of the restore; other ids are single restored items applied as
        // they arrive.
        if (id == IAPID.None)
        {
            GUIDialogBox.Hide();
            if (success)
            {
                exitCallback(true);
            }
            else
            {
                // On failure the user must confirm the error before the caller is told.
                GUIDialogBox.ShowConfirmDialog(GUIDialogBoxType.ConnectionFailed, ConnectionFailedConfirm);
            }
        }
        else 
        {
            GameManager.Data.RestorePurchase(id);
        }
    }

    /// <summary>
    /// Connection failed dialog callback
    /// </summary>
    /// <param name="res">Result of OK button pressing</param>
    private static void ConnectionFailedConfirm(GUIDialogBoxResult res)
    {
        exitCallback(false);
    }
}
