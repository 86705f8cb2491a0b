/*
 * On click, loads the scene named after the enum value and stores the menu state unless NONE.
 */
using UnityEngine;

public class LoadSceneButtonController : MonoBehaviour
{
    public Constants.Scenes SceneToLoad;
    public Constants.MenuState MenuState;

    public void Click()
    {
        Application.LoadLevel(SceneToLoad.ToString());

        if (MenuState != Constants.MenuState.NONE)
        {
            MApplication.MenuState = MenuState;
        }
    }
}
