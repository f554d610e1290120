using UnityEngine;

public static partial class Scenes
{
    // The app's menus (GameStart1, GameStart2): Service with the coin text and the fifth game's
    // lock, the shop's first buy button and the hidden information panel.
    static void GameStart()
    {
        var canvas = Obj("Canvas");
        var parent = canvas;
        foreach (string name in "MainMenuBackground/Shop/MainMenuShop(Clone)/Commodity1/Buy1".Split('/')) parent = Obj(name, parent);
        Hidden(Obj("Information", canvas));
        var menu = Obj("Service").AddComponent<MNWJXXLscript>();
        menu.CoinShowText = Label("Coins", canvas);
        menu.Game5Lock = Obj("Game5Lock", canvas);
        menu.gameObject.AddComponent<Service>();
    }

    // FKCC: Service, the back button it looks up, and the DashyCube sound and coin managers.
    static void FKCC()
    {
        Obj("BackmenuButton", Obj("MainCanvas"));
        Obj("SoundManager").AddComponent<DashyCube.SoundManager>();
        Obj("CoinManager").AddComponent<DashyCube.CoinManager>();
        InGame();
    }

    // LXZZ: Service and the back button it looks up.
    static void LXZZ()
    {
        Obj("Back", Obj("Canvas1"));
        InGame();
    }

    // InGame: Service, which each of these scenes holds.
    static void InGame() => Obj("Service").AddComponent<Service>();
}
