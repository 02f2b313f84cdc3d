using UnityEngine;

/// <summary>
/// The dialog for what the player can't have yet, set up through static fields before Instantiate,
/// as AlertDialogManager is.
/// </summary>
public class InsufficientAmountDialogListener : MonoBehaviour
{
    public static string descriptionText;
    public static bool enableCloseButton;
    public UILabel descriptionLabel, coinLabel;
    public GameObject closeButton;

    void Awake()
    {
        if (!enableCloseButton)
        {
            Destroy(closeButton);
        }
        descriptionLabel.text = descriptionText;
        coinLabel.text = GameConstants.neededCoins.ToString();
        descriptionLabel.GetComponent<UILocalize>().key = descriptionText;
        Localization.LoadAndSelect(Localization.language);
    }

    public void closeButtonClicked()
    {
        Destroy(transform.root.gameObject);
    }
}
