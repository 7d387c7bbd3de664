/*
 * Runs the main menu by linking the name field to the shared user record and loading the game
 * scene in the background. Scene activation is held back until play is chosen. The file also keeps
 * a token string and a first-run audio flag in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuSystem : MonoBehaviour
{
    public string Token
    {
        get
        {
            // When the key is missing, "none" is written back, so later reads find a stored value.
            if (!PlayerPrefs.HasKey("Token"))
            {
                m_token = "none";
                PlayerPrefs.SetString("Token", m_token);
            }
            else
            {
                m_token = PlayerPrefs.GetString("Token");
            }
            return m_token;
        }
        set
        {
            PlayerPrefs.SetString("Token", value);
            m_token = value;
        }
    }

    void Start()
    {
        Singleton<SDKInitializer>.Instance.Asure();

        playerName.text = Singleton<GeneralManager>.Instance.User.Name;
        // Each keystroke writes straight to the user's name, with no confirm step.
        playerName.onValueChanged.AddListener(SerializeName);

        GameLoad = SceneManager.LoadSceneAsync(Scenes.GAME);
        // Holding activation keeps the loaded scene from replacing the menu until LoadSea releases
        // it.
        GameLoad.allowSceneActivation = false;

        if (!PlayerPrefs.HasKey("Audio"))
            PlayerPrefs.SetInt("Audio", 1);
    }

    private void SerializeName(string name)
    {
        Singleton<GeneralManager>.Instance.User.Name = name;
    }

    public void OnExit()
    {
        Application.Quit();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void PlayGame()
    {
        LoadSea();
    }

    void OnApplicationQuit()
    {
        GameLoad = null;
    }

    private void LoadSea()
    {
        // This depends on Start having run first, because GameLoad is assigned only there.
        GameLoad.allowSceneActivation = true;
    }


    public InputField playerName;

    public CustomizationMenu customizationMenu;
    public settingsSetter settings;
    private string m_token;
    private AsyncOperation GameLoad;
}
