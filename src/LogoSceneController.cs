using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;

/// <summary>
/// Shows the logo, then moves on to the next scene by itself.
/// </summary>
public class LogoSceneController : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Cursor.visible = false;
        // The cursor stays hidden after the scene change unless the next scene shows it again.
        StartCoroutine(LoadMenuScene());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public IEnumerator LoadMenuScene()
    {
        // WaitForSeconds uses scaled time, so changing Time.timeScale changes this delay.
        yield return new WaitForSeconds(8.1f);

        // The name must match a scene in the build settings, or loading fails.
        SceneManager.LoadScene("Voltaire Animatic wip");
    }
}
