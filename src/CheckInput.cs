using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Intro scene that leaves for MainMenu after 103 seconds, or earlier on a click, Enter or Space.
/// </summary>
public class CheckInput : MonoBehaviour
{
    private bool skipped;

    private void Start()
    {
        Invoke("Skip", 103);
    }
    public void Skip()
    {
        // Guards against loading twice when the timer fires and input arrives in the same run.
        if (skipped) return;
        skipped = true;
        SceneManager.LoadScene("MainMenu");
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Mouse0) || Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.Space))
        {
            Skip();
        }
    }
    
}
