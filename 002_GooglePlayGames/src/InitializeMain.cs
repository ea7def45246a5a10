using UnityEngine;
using EvvaRio;

/// <summary>
/// The Initialize scene (Initialize -> Title): creates the framework's singletons, refreshes the
/// tables from Resources/XML, loads the save, applies the sound settings and requests Title.
/// </summary>
public class InitializeMain : MonoBehaviour
{
    void Start()
    {
        Create<Game>("Game");

        new XMLFiles().UpdateXmlFiles();

        Create<GameData>("GameData").Load();

        // The sound settings are in place before the SoundManager reads them.
        bool isSound = Player.GetPlayer().GetIsSoundPlay();
        PlayerOption.GetInstance().SetBGM(isSound, true);
        PlayerOption.GetInstance().SetSE(isSound, true);
        GameObject sound = new GameObject("SoundManager");
        new GameObject("BGM").transform.SetParent(sound.transform);
        new GameObject("SE").transform.SetParent(sound.transform);
        SoundManager soundManager = sound.AddComponent<SoundManager>();
        soundManager.BGM = sound.transform.Find("BGM");
        soundManager.SEs = sound.transform.Find("SE");
        soundManager.SetBGMVolume(Player.GetPlayer().GetSoundVolume());
        soundManager.SetSEVolume(Player.GetPlayer().GetSoundVolume());

        Create<EL_InputManager>("EL_InputManager");
        Create<EffectManager>("EffectManager");
        Create<AchievementsManager>("AchievementsManager");

        // The UI camera, the canvas and the escape button (the back key) of the menus.
        Camera uiCamera = new GameObject("UICamera").AddComponent<Camera>();
        uiCamera.orthographic = true;
        uiCamera.transform.position = new Vector3(0, 0, -500);
        DontDestroyOnLoad(uiCamera.gameObject);
        GameObject menu = new GameObject("MenuManager", typeof(RectTransform), typeof(Canvas));
        menu.GetComponent<Canvas>().worldCamera = uiCamera;
        menu.AddComponent<ButtonController>().Type = ButtonController.ButtonType.ESCAPE;
        menu.AddComponent<MenuManager>();

        GameObject fade = new GameObject("ScreenFade", typeof(RectTransform));
        ScreenFade screenFade = fade.AddComponent<ScreenFade>();
        screenFade.Panel = new GameObject("Panel", typeof(RectTransform)).AddComponent<UnityEngine.UI.Image>();
        screenFade.Panel.transform.SetParent(fade.transform, false);

        SceneManager.RequestScene(SceneName.SceneNames[(int)SceneName.Scene.Title]);
    }

    private static T Create<T>(string name) where T : Component
    {
        return new GameObject(name).AddComponent<T>();
    }
}
