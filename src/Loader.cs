/*
 * Forwards a level index to the loading screen's static LoadScene.
 */
using UnityEngine;

public class Loader : MonoBehaviour
{
    #region Public Methodes

    public void LoadLevel(int levelNum)
    {
        LoadingScreenManger.LoadScene(levelNum);
    }

    #endregion
}
