using UnityEngine;

/// <summary>
/// Billboard that faces a camera every frame. For follower objects it faces the owning player's
/// camera, so each split-screen view sees it head-on.
/// </summary>
public class LookAtCamera : MonoBehaviour
{
    public bool flip = false;
    public Transform mainCam;
    public bool followerPrefabObject;

    // Start is called before the first frame update
    void Start()
    {
        mainCam = Camera.main.transform;
        
        // Requires a parent with FollowerBehaviour when followerPrefabObject is set.
        if (followerPrefabObject && transform.parent.GetComponent<FollowerBehaviour>().player.GetComponent<Player.PlayerController>() != null)
        {
            mainCam = transform.parent.GetComponent<FollowerBehaviour>().player.GetComponent<Player.PlayerController>().playerCamera.transform;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Retries the lookup while the player's camera is still missing.
        if (mainCam == null && followerPrefabObject)
        {
            mainCam = transform.parent.GetComponent<FollowerBehaviour>().player.GetComponent<Player.PlayerController>().playerCamera.transform;
        } 
        transform.LookAt(mainCam);
    }
}
