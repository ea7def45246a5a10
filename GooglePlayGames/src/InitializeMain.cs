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
        SoundManager soundManager = Create<SoundManager>("SoundManager");
        soundManager.BGM = new GameObject("BGM").transform;
        soundManager.SEs = new GameObject("SE").transform;
        soundManager.BGM.SetParent(soundManager.transform);
        soundManager.SEs.SetParent(soundManager.transform);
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
        // The screen scale is in place before Title's menu registers with it.
        MenuManager.ResolutionAdjustment();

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
