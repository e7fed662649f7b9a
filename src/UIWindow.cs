/*
 * Keeps one window open per parent. When a window not yet registered is enabled, it closes the
 * other registered windows under the same transform parent (except one named PauseMenu), then adds
 * itself to GameController's open-window list and plays the open sound. Disabling removes it from
 * that list and plays the close sound.
 */
using UnityEngine;

public class UIWindow : MonoBehaviour
{
    void OnEnable() {
        var uiWindows = GameController.currentUIWindowOpen;
        if (uiWindows != null && !uiWindows.Contains(this))
        {
            for (var i = 0; i < uiWindows.Count; i++)
            {
                var uiWindow = uiWindows[i];
                if (uiWindow == null) continue;
                if(!uiWindow.transform.parent.Equals(transform.parent) || uiWindow.gameObject.name.Equals("PauseMenu")) continue;
            
                uiWindow.CloseWindow();
            }
        }
        
        uiWindows?.Add(this);
        
        GameController.gameControllerBehaviour.soundController.PlayOpenWindow();
    }

    void OnDisable()
    {
        if (GameController.currentUIWindowOpen == null) return;
        if (GameController.currentUIWindowOpen.Contains(this))
        {
            GameController.currentUIWindowOpen.Remove(this);
        }
        GameController.gameControllerBehaviour.soundController.PlayCloseWindow();
    }

    public void CloseWindow()
    {
        // Deactivating runs OnDisable, which unregisters the window.
        gameObject.SetActive(false);
    }
}
