/*
 * Builds each UI screen as a new object that carries its controller component, plus the children,
 * buttons and sprites that the controller's fields expect. Register maps each Resources path to a
 * builder, and Resources.Load runs that builder once, inside Engine.Asset, so the screen stays out
 * of the scene until it is instantiated. View makes a bare object with one component, Child also
 * parents it, and ImageButton adds an Image to a child Button.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The screens under Resources/UI in their plainest working form, registered under their paths so
/// that Resources.Load("UI/…") finds them. Private serialized fields are set as Unity's loader
/// sets them; sprites are blank placeholders with names.
/// </summary>
public static class UIPrefabs
{
    public static void Register()
    {
        Resources.Register("UI/MainMenu", () => View<MainMenu>("MainMenu").gameObject);
        Resources.Register("UI/ExitMenu", () => View<ExitMenu>("ExitMenu").gameObject);
        Resources.Register("UI/ModeSelection", () => View<ModeSelection>("ModeSelection").gameObject);
        Resources.Register("UI/SettingsMenu", SettingsMenuPrefab);
        Resources.Register("UI/LevelSelection", LevelSelectionPrefab);
        Resources.Register("UI/GetFreeMissiles", GetFreeMissilesPrefab);
        Resources.Register("UI/LoadingPannel", LoadingPannelPrefab);
    }

    static T View<T>(string name) where T : Component, new()
    {
        return new GameObject(name).AddComponent<T>();
    }

    public static T Child<T>(Transform parent, string name) where T : Component, new()
    {
        T child = View<T>(name);
        child.transform.parent = parent;
        return child;
    }

    static Button ImageButton(Transform parent, string name)
    {
        Button button = Child<Button>(parent, name);
        button.gameObject.AddComponent<Image>();
        return button;
    }

    static GameObject SettingsMenuPrefab()
    {
        SettingMenu menu = View<SettingMenu>("SettingsMenu");
        menu.soundBtn = ImageButton(menu.transform, "SoundBtn");
        menu.musicBtn = ImageButton(menu.transform, "MusicBtn");
        menu.sound_on = new Sprite { name = "sound_on" };
        menu.sound_off = new Sprite { name = "sound_off" };
        menu.music_on = new Sprite { name = "music_on" };
        menu.music_off = new Sprite { name = "music_off" };
        return menu.gameObject;
    }

    /// <summary>
    /// Buttons Level0 to Level15, each clicked by its object's name; Level0 is unused and hidden.
    /// </summary>
    static GameObject LevelSelectionPrefab()
    {
        LevelSelection menu = View<LevelSelection>("LevelSelection");
        Button[] levels = new Button[16];
        for (int i = 0; i < levels.Length; i++)
        {
            levels[i] = ImageButton(menu.transform, "Level" + i);
            // The private levelClicked field gives each button its own index, so a click on Level3
            // carries level 3.
            Engine.SetField(levels[i].gameObject.AddComponent<LevelIndex>(), "levelClicked", i);
        }
        // Level0 is deactivated, so its LevelIndex never wakes.
        levels[0].gameObject.SetActive(false);
        // The array holds all 16 buttons, Level0 included, so an element's index equals its level
        // number.
        Engine.SetField(menu, "_unlockedlevels", levels);
        menu.locked = new Sprite { name = "locked" };
        menu.unlocked = new Sprite { name = "unlocked" };
        return menu.gameObject;
    }

    static GameObject GetFreeMissilesPrefab()
    {
        GetFreeMissiles menu = View<GetFreeMissiles>("GetFreeMissiles");
        menu._missileCount = Child<Text>(menu.transform, "MissileCount");
        return menu.gameObject;
    }

    static GameObject LoadingPannelPrefab()
    {
        LoadingScreen panel = View<LoadingScreen>("LoadingPannel");
        // The spinner is not stored in any field; its SelfRotaion component runs on its own while
        // the panel is active.
        Child<SelfRotaion>(panel.transform, "Spinner");
        return panel.gameObject;
    }
}
