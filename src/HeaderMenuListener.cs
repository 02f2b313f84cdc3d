using UnityEngine;

/// <summary>
/// The header above the menus, showing the coin balance. Tagged "Header".
/// </summary>
public class HeaderMenuListener : MonoBehaviour
{
    public UILabel coinsLabel;

    void Start()
    {
        updateCoins();
    }

    public void updateCoins()
    {
        coinsLabel.text = GameConstants.totalCoins.ToString();
    }
}
