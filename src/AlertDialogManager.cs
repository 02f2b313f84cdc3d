/*
 * Shows a modal alert whose text, close button and coin widget come from static fields that a
 * caller sets before instantiating the prefab, because Awake reads them only once. OK raises the
 * static confirm event, if any handler is attached, and then destroys the dialog's root. Close
 * instead drops every handler, restores Time.timeScale to 1 and clears the world map's
 * video-unlock flag.
 */
using UnityEngine;

public class AlertDialogManager : MonoBehaviour
{
    public delegate void OnClickEvent() ;
    public static event OnClickEvent AlertDialogConfirmButtonClicked;
    public static string descriptionText = null, coinText;
    public static bool enableCloseButton;
    public UILabel descriptionLabel, coinLabel;
    public GameObject closeButton, alertBoxBody, coinWidget;
    public static bool shouldShowCoinWidget;
    void Awake()
    {
        if (!enableCloseButton)
        {
            Destroy(closeButton);
        }
        descriptionLabel.text = descriptionText;
        coinLabel.text = coinText;
        if (shouldShowCoinWidget)
        {
            coinWidget.SetActive(true);
        }
        else
        {
            coinWidget.SetActive(false);
        }
        // The description doubles as the localization key, and reloading the current language
        // resolves the label again through that key.
        descriptionLabel.GetComponent<UILocalize>().key = descriptionText;
        Localization.LoadAndSelect(Localization.language);
    }

    public void closeButtonClicked()
    {
        AlertDialogConfirmButtonClicked = null;
        Time.timeScale = 1.0f;
        if (WorldMapMenuListener.share != null)
        {
            WorldMapMenuListener.share.watchVideoToUnlock = false;
        }
        Destroy(transform.root.gameObject);
    }

    public void okButtonClicked()
    {
       
        Debug.Log("ok button taped on alertbox");
        if (AlertDialogConfirmButtonClicked != null)
        {
            // OK does not clear the handlers; each one removes itself when it runs.
            AlertDialogManager.AlertDialogConfirmButtonClicked();
        }
		Destroy (transform.root.gameObject);

    }


}
