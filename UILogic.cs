using UnityEngine;

public class UILogic : MonoBehaviour
{
    public enum GameType
    {
        NONE
    }

    public static UILogic Instance;

    // One menu for each game type, in the enum's order.
    public GameObject[] menus;

    void Awake()
    {
        Instance = this;
    }

    public void ShowMenu(GameType gameType, bool status)
    {
        menus[(int)gameType].SetActive(status);
    }
}
