/*
 * Loads a scene through an intermediate loading scene. The static LoadScene stores the target
 * index and opens scene 2, whose instance then starts an asynchronous load of the target and shows
 * its progress. The object survives the scene change, shows the done visuals once the new scene
 * loads (for City, once the game signals it is initialized), and destroys itself a frame later.
 * All visuals go through the abstract text, icon, progress and overlay components.
 */
using System.Collections;
using Assets.Scripts.SniperCity.Controllers;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingScreenManger : MonoBehaviour
{
    #region Variables

    [Header("Loading")]
    public ThreadPriority LoadThreadPriority = ThreadPriority.Normal;
    private const int _loadingSceneIndex = 2;
    private AsyncOperation _asyncOperation;

    [Header("Messages")]
    public string BeginningText = "LOADING...";
    public string DoneText = "DONE";

    [Header("Visualize")]
    public LoadingText VisualizeLabel;
    public LoadingIcon BeginningIcon;
    public LoadingIcon DoneIcon;
    public LoadingProgress Progress;
    public LoadingOverlay Overlay;
    public float FadeDuration = 0.25f;

    /// <summary>
    /// A value of -1 means nothing is pending, so Start starts no load.
    /// </summary>
    public static int SceneToLoad = -1;

    #endregion

    public static void LoadScene(int sceneNum)
    {
        SceneToLoad = sceneNum;
        // The high priority lasts only until StartOperation applies LoadThreadPriority to the
        // target load.
        Application.backgroundLoadingPriority = ThreadPriority.High;

        SceneManager.LoadScene(_loadingSceneIndex);
    }

    #region Event Methodes

    private void OnDestroy()
    {
        // Both events are static, so they would keep calling into this destroyed object if left
        // subscribed.
        SceneManager.sceneLoaded         -= SceneManager_sceneLoaded;
        ControllerGame.gameInitialized   -= ControllerGame_gameInitialized;
    }

    private void Start()
    {
        if (SceneToLoad >= 0)
        {
            StartCoroutine(LoadAsync(SceneToLoad));
        }
    }

    private IEnumerator LoadAsync(int sceneNum)
    {
        ShowLoadingVisuals();
        StartOperation(sceneNum);

        // Unity reports 0.9 once the scene data has loaded, so the bar is fed raw progress up to
        // that point.
        while (!Mathf.Approximately(_asyncOperation.progress, 0.9f))
        {
            Progress.SetProgress(_asyncOperation.progress);
            yield return null;
        }
    }

    private void StartOperation(int levelNum)
    {
        SceneManager.sceneLoaded         += SceneManager_sceneLoaded;
        ControllerGame.gameInitialized   += ControllerGame_gameInitialized;

        // Keeps this object and its handlers alive in the new scene so that they can show
        // completion there.
        DontDestroyOnLoad(gameObject);

        Application.backgroundLoadingPriority = LoadThreadPriority;
        _asyncOperation = SceneManager.LoadSceneAsync(levelNum);
    }

    private void ControllerGame_gameInitialized()
    {
        StartCoroutine(CompletionVisuals());
    }

    #endregion

    #region Private Methodes

    /// <summary>
    /// Loading scene.
    /// </summary>
    private void ShowLoadingVisuals()
    {
        VisualizeLabel.SetText(BeginningText);
        BeginningIcon.SetActiveIcon(true);
        DoneIcon.SetActiveIcon(false);
        Progress.SetProgress(0f);
        Overlay.SetFade(0f, FadeDuration);
    }

    #endregion

    #region Delegate Methodes

    private void SceneManager_sceneLoaded(Scene scene, LoadSceneMode mode)
    {
        // City is skipped here because the game-initialized handler shows completion for it.
        if (!scene.name.Equals("City"))
        {
            StartCoroutine(CompletionVisuals());
        }
    }

    private IEnumerator CompletionVisuals()
    {
        ShowCompletionVisuals();

        // The done visuals stay for one frame, and the destroy then runs OnDestroy, which
        // unsubscribes.
        yield return null;

        Destroy(gameObject);
    }

    private void ShowCompletionVisuals()
    {
        VisualizeLabel.SetText(DoneText);
        BeginningIcon.SetActiveIcon(false);
        DoneIcon.SetActiveIcon(true);
        Progress.SetProgress(1f);
        Overlay.SetFade(1f, FadeDuration);
    }

    #endregion
}
